/*
 * Turns a back input into a window manager back step while the app instance is valid.
 */
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Windows.Controller;

namespace GameLibrary.Core.UI.Input.Model.Navigation
{
	public class InputBackNavigation : GUIInputBack
	{
		public InputBackNavigation()
		{
		}

		public override void Action()
		{
			if (GameApp.IsInstanceValid)
			{
				// Skips the back step unless the manager is initialized and ready and the button
				// is interactable.
				if (m_windowMgr != null && m_windowMgr.Initialized && m_windowMgr.IsReady && m_button != null && m_button.interactable)
				{
					m_windowMgr.Back(false, NavigationActionPriority.ExecuteIfReady);
				}
			}
		}
	} // class InputBackNavigation
} // namespace GameLibrary.Core.UI.Input.Model.Navigation
