/*
 * Base for button-driven inputs. On Awake it routes the button's click to Action and caches the
 * window manager from the UI backend addon, so subclasses can navigate.
 */
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Addons;
using GameLibrary.Core.UI.Windows.Controller;
using UnityEngine;
using UnityEngine.UI;

namespace GameLibrary.Core.UI.Input.Model.Navigation
{
    /// <summary>
    /// A button's input: a press runs Action, with the app's window manager at hand.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public abstract class GUIInput : MonoBehaviour
    {
        protected WindowManager m_windowMgr;
        protected Button m_button;

        private void Awake()
        {
            m_button = GetComponent<Button>();
            m_button.onClick.AddListener(Action);

            // Without a live app or UI addon, m_windowMgr stays null, so Action overrides must
            // check for it, as InputBackEvent does.
            if (GameApp.IsInstanceValid)
            {
                UIBackendAddon uiAddon = GameApp.Instance.GetAddon<IBackendAddon>(UIBackendAddon.ADDON_TOKEN) as UIBackendAddon;
                if (uiAddon != null)
                {
                    m_windowMgr = uiAddon.WindowManager;
                }
            }
        }

        public abstract void Action();
    }
}
