using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using GameLibrary.Core.UI.Windows.ViewController;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    /// <summary>
    /// Opens the garage (M200) on a car.
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/UI/Window Configuration/M200_Garage")]
    public class M200_GarageWindowConfiguration : WindowConfiguration
    {
        public CarType SelectedCar;
    }
}
