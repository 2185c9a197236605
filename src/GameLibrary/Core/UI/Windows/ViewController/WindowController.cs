/*
 * Two abstract window view controllers that add behaviour to the base show/hide and
 * foreground/background callbacks. The loading controller pauses the game through the backend time
 * addon while shown and resumes it on hide. The navigation controller enables its back-input
 * component only while the window is in the foreground.
 */
using GameLibrary.OnLine.Time.Addons;
using GameLibrary.Core.UI.Input.Model.Navigation;
using GameLibrary.Core.UI.Windows.Database;
using UnityEngine;

namespace GameLibrary.Core.UI.Windows.ViewController
{
    //-----------------------------------------------------------------------------
    // LOADING INDICATOR
    //-----------------------------------------------------------------------------
    public abstract class LoadingWindowViewController : WindowViewController
    {
        TimeManagerBackendAddon m_timeAddon;

        //-----------------------------------------------------------------------------

        protected internal override void OnShow()
        {
            base.OnShow();

            // Looks up the addon only when none is held and the GameApp singleton is valid;
            // otherwise nothing is paused by this show.
            if (m_timeAddon == null && GameLibrary.Core.Utils.Singleton<GameLibrary.Core.App.GameApp>.IsInstanceValid)
            {
                m_timeAddon = GameLibrary.Core.Utils.Singleton<GameLibrary.Core.App.GameApp>.Instance.GetAddon<GameLibrary.Core.Addons.Interfaces.IBackendAddon>( TimeManagerBackendAddon.ADDON_TOKEN ) as TimeManagerBackendAddon;
                // The as cast yields null when the addon is not a TimeManagerBackendAddon, and
                // then the game keeps running.
                if (m_timeAddon != null)
                {
                    m_timeAddon.PauseGame();
                }
            }
        }

        //-----------------------------------------------------------------------------

        protected internal override void OnHide()
        {
            if (m_timeAddon != null)
            {
                m_timeAddon.ResumeGame( false );
                // Cleared after resuming so a later OnShow looks the addon up and pauses again,
                // and a repeated OnHide does not resume twice.
                m_timeAddon = null;
            }

            base.OnHide();
        }
    }


    //-----------------------------------------------------------------------------
    // NAVIGATION WINDOW
    //-----------------------------------------------------------------------------
    public abstract class NavigationWindowViewController : WindowViewController
    {
        public GUIInputBack InputBack;

        //-----------------------------------------------------------------------------

        protected internal override void OnForeground()
        {
            base.OnForeground();

            if (InputBack != null)
            {
                InputBack.enabled = true;
            }
        }

        //-----------------------------------------------------------------------------

        protected internal override void OnBackground()
        {
            base.OnBackground();

            if (InputBack != null)
            {
                InputBack.enabled = false;
            }
        }
    }
}
