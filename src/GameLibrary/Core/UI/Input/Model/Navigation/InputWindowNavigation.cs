/*
 * Navigates the window manager to a configured window when the input fires, optionally showing a
 * loading window first and delaying the navigation in a coroutine run on the app instance.
 */
using System.Collections;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Core.UI.Windows.Controller;
using GameLibrary.Core.Utils.CustomYields;
using GameLibrary.Core.UI.Windows.ViewController;
using UnityEngine;
using UnityEngine.Events;

namespace GameLibrary.Core.UI.Input.Model.Navigation
{
	public class InputWindowNavigation : GUIInput
	{
		[Header("Target Window")]
		public WindowId WindowId;
		public WindowConfiguration WindowConfiguration;
		public bool AllowReuseWindow;
		public NavigationActionPriority Priority;
		public float StartDelay;
		
		[Header("Loading Window")]
		public bool UseLoadingWindow;
		public WindowConfiguration LoadingWindowConfiguration;
		
		[Header("Events")]
		public InputEvent OnActionEvent = new InputEvent();

		public InputWindowNavigation()
		{
		}

		public override void Action()
		{
			// Raised before any check, so listeners run even when navigation is skipped.
			OnActionEvent.Invoke();

			if (m_windowMgr == null)
			{
				return;
			}
			
			if (GameApp.IsInstanceValid) 
			{
				if (WindowId != WindowId.Invalid)
				{
					if (UseLoadingWindow)
					{
						// The loading window is shown at once, before any delay, so it covers the
						// wait.
						m_windowMgr.ShowLoading(LoadingWindowConfiguration);
					}
					
					// A StartDelay of zero or less navigates within the same call.
					if (StartDelay > 0)
					{
						GameApp.Instance.StartCoroutine(LoadDelayed());
					}
					else
					{
						m_windowMgr.NavigateTo(WindowId, WindowConfiguration, AllowReuseWindow, Priority);
					}
				}
			}
		}

		/// <summary>
		/// The navigation arguments are read only after the wait, so field changes made during the
		/// delay take effect.
		/// </summary>
		private IEnumerator LoadDelayed()
		{
			yield return new Wait4SecondsRealtime(StartDelay);
			m_windowMgr.NavigateTo(WindowId, WindowConfiguration, AllowReuseWindow, Priority);
		}

		[System.Serializable]
		public class InputEvent : UnityEvent
		{
		}
	} // class InputWindowNavigation
} // namespace GameLibrary.Core.UI.Input.Model.Navigation
