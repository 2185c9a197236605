using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Core.UI.Windows.ViewController;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/UI/Window Configuration/M202_Garage - Customization")]
    public class M202_GarageWindowConfiguration : WindowConfiguration
    {
        /// <summary>
        /// INVALID is the default until a caller sets a colour; M202 then keeps the car's colour.
        /// </summary>
        [HideInInspector]
        public CarColorType SelectedCarColor = CarColorType.INVALID;
    }
}
