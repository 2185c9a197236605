/*
 * Window configuration asset for the upgrades and customization window. It holds a serialized
 * start-on-customization flag and two runtime car color properties.
 */
namespace DRATAVIO.VALVAREX.UI.Windows
{
    using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
    using GameLibrary.Core.UI.Windows.ViewController;
    using UnityEngine;

    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/UI/Window Configuration/Upgrades-Customization")]
    public class C03_CarConfigWindowConfiguration : WindowConfiguration
    {
        public bool StartOnCustomization;

        public CarColorType SelectedCarColor { get; set; }
        public CarColorType CurrentCarColor { get; set; }
    }
}
