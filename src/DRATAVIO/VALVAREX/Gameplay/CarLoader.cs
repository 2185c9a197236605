using DRATAVIO.VALVAREX.UI.Windows;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Addons;
using GameLibrary.Core.UI.Windows.Controller;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay
{
    /// <summary>
    /// Readies the action level once it is loaded: the car camera follows the level's car, the
    /// HUD binds the car and the camera, and the loading window closes.
    /// </summary>
    public class CarLoader : MonoBehaviour
    {
        public RCC_Camera RCCCameraTarget;

        //-----------------------------------------------------------------------------

        private void Start()
        {
            RCCCameraTarget._playerCar = FindObjectOfType<RCC_CarControllerV3>().transform;

            WindowManager windowMgr = ((UIBackendAddon)GameApp.Instance.GetAddon<IBackendAddon>(UIBackendAddon.ADDON_TOKEN)).WindowManager;
            C06_ActionPhaseWindowViewController hud = windowMgr.CurrentWindow.Controller as C06_ActionPhaseWindowViewController;
            if (hud != null)
            {
                hud.OnActionPhaseSceneLoaded();
            }
            windowMgr.HideLoading();
        }
    }
}
