/*
 * Configuration asset read by the purchase confirmation controller on show. FreeCamera selects the
 * immediate orbit-camera path, and the two exit fields are copied into that window's navigation
 * component.
 */
namespace DRATAVIO.VALVAREX.UI.Windows
{
    using GameLibrary.Core.UI.Windows.Database;
    using GameLibrary.Core.UI.Windows.ViewController;

    using UnityEngine;

    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/UI/Window Configuration/Free Camera")]
    public class C04_CarPurchaseConfirmationWindowConfiguration : WindowConfiguration
    {
        public WindowId WindowToExit;
        public WindowConfiguration WindowToExitConfiguration;
        public bool FreeCamera = true;
    }
}
