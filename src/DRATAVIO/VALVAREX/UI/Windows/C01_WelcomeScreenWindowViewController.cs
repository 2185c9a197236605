/*
 * Shows the welcome screen with a localized tap-to-continue prompt. Before the window is shown, it
 * starts a coroutine that switches the garage camera to the selection camera. Once it is shown, it
 * hides the loading screen through the UI addon when that addon is present.
 */
using System.Collections;
using DRATAVIO.VALVAREX.GarageCameraSystem;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.UI.Loading;
using DRATAVIO.VALVAREX.UI.Windows.Components.C02_Garage;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.StateMachine.States;
using GameLibrary.Core.UI.Addons;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Core.Utils;
using GameLibrary.Core.Utils.CustomYields;
using GameLibrary.Gameplay.Tweaks.Addons;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    public class C01_WelcomeScreenWindowViewController : NavigationWindowViewController
    {
        public TMP_Text TapToStartLabel;

        protected override void DoTranslateImpl()
        {
            base.DoTranslateImpl();
            TapToStartLabel.text = TranslationMgr.GetString("STR_TAP_TO_CONTINUE");
        }

        protected internal override void OnPreShow(bool _forward)
        {
            base.OnPreShow(_forward);
            StartCoroutine(SwapCamera());
        }

        protected internal override void OnShow()
        {
            base.OnShow();

            var theUIAddon = Singleton<GameApp>.Instance.GetAddon<IBackendAddon>(UIBackendAddon.ADDON_TOKEN) as UIBackendAddon;
            if (theUIAddon != null) theUIAddon.WindowManager.HideLoading();
        }

        /// <summary>
        /// Looks for a GarageCameraManager in the scene, switches it to the selection camera once,
        /// and then ends. While no manager exists, it retries after each Wait4SecondsRealtime of
        /// 0.5, so the switch also works if the garage scene finishes loading after this window
        /// appears.
        /// </summary>
        private static IEnumerator SwapCamera()
        {
            while (true)
            {
                var cameraManager = FindObjectOfType<GarageCameraManager>();
                if (cameraManager != null)
                {
                    cameraManager.ChangeToSelectionCamera();
                    yield break;
                }
                yield return new Wait4SecondsRealtime(0.5f);
            }
        }
    }
}
