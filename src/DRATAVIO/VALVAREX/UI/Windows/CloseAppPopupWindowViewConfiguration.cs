/*
 * Preset quit-game dialog built on the two-button popup configuration. The constructor fills in
 * the quit context, the text keys and the warning icon. It wires the left (yes) button to quit the
 * application and the right (no) button to close the dialog popup through the UI addon's window
 * manager.
 */
namespace DRATAVIO.VALVAREX.UI.Windows
{
    using GameLibrary.Core.App;
    using GameLibrary.Core.Utils;
    using GameLibrary.Core.UI.Addons;
    using GameLibrary.Core.UI.Windows.ViewController;
    using GameLibrary.Core.UI.Windows.Database;
    using GameLibrary.Core.UI.Windows.Controller;
    using GameLibrary.Core.Addons.Interfaces;

    using UnityEngine;
    using UnityEngine.Events;

    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/UI/Window Configuration/Close App Popup")]
    public class CloseAppPopupWindowViewConfiguration : DialogPopupVariant3WindowViewConfiguration
    {
        public CloseAppPopupWindowViewConfiguration()
        {
            this.Context = WindowContext.Dialog_QuitApp;
            this.Title = "STR_EXIT_GAME_HEADER";
            this.Message = "STR_EXIT_GAME_BODY";
            this.NormalLeftButtonText = "STR_YES";
            this.NormalRightButtonText = "STR_NO";
            this.ShowWarningIcon = true;
            // The listeners are added in the constructor, so every instance starts with both of
            // them; Terminate removes the same two.
            this.OnLeftButtonClickEvent.AddListener(CloseApp);
            this.OnRightButtonClickEvent.AddListener(Back);
        }

        private void Terminate()
        {
            this.OnLeftButtonClickEvent.RemoveListener(CloseApp);
            this.OnRightButtonClickEvent.RemoveListener(Back);
        }

        private static void CloseApp()
        {
            // In the Unity editor, Application.Quit has no effect, so the yes button only quits in
            // a built player.
            Application.Quit();
        }

        private static void Back()
        {
            // Without a live app instance there is no window manager to close the popup with.
            if (!GameApp.IsInstanceValid)
                return;

            var uiAddon = GameApp.Instance.GetAddon<IBackendAddon>(UIBackendAddon.ADDON_TOKEN) as UIBackendAddon;
            if(uiAddon != null)
            {
                // Closes the shared DialogPopup window at ExecuteIfReady priority; if the UI addon
                // is missing, the click does nothing.
                uiAddon.WindowManager.ClosePopup(WindowId.DialogPopup, NavigationActionPriority.ExecuteIfReady);
            }
        }
    }
}
