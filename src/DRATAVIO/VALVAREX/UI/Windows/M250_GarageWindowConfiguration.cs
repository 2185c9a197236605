/*
 * Configures the car showcase window. M200 and M202 write SelectedCar and SelectedCarColor at
 * runtime before navigating, so both are hidden in the inspector; the camera and exit fields are
 * left open for editing.
 */
using UnityEngine;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Core.UI.Windows.ViewController;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/UI/Window Configuration/M250_Garage - Car Showcase")]
    public class M250_GarageWindowConfiguration : WindowConfiguration
    {
        [HideInInspector]
        public CarType SelectedCar;
        [HideInInspector]
        public CarColorType SelectedCarColor;

        public bool FreeCamera = true;
        public WindowId WindowToExit;
        public WindowConfiguration WindowToExitConfiguration;
    }
}
