/*
 * Splash window that starts the loading chain. On initialize it listens for the app-ready event
 * and for the user loader's data-ready event. When the app is ready, the user loader is enabled.
 * Once user data is ready, a loading window configured with GarageLevelLoader is shown and the
 * window navigates to NextWindow. Terminate removes both listeners.
 */
using DRATAVIO.VALVAREX.Gameplay;
using GameLibrary.Core.App;
using GameLibrary.Core.App.Utils;
using GameLibrary.Core.Scenes.Managers;
using GameLibrary.Core.UI.Windows.Controller;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Core.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;


namespace DRATAVIO.VALVAREX.UI.Windows
{
    public class SplashWindowViewController : NavigationWindowViewController
	{
		public WindowId NextWindow;
		
		/// <summary>
		/// This loader is enabled in OnAppReadyEventHandler once the app reports ready.
		/// </summary>
		public UserLoader userLoader;
		public LoadingWindowViewConfiguration LoadGarageConfiguration;
		public WaitForNextLevel GarageLevelLoader;

		#region Event Handlers

		protected internal override void OnTranslate()
		{
			base.OnTranslate();
			
			TranslationMgr.GetString("STR_BETA_HEADER");
			TranslationMgr.GetString("STR_BETA_BODY");
			TranslationMgr.GetString("STR_LOADING");
			TranslationMgr.GetString("STR_LOADING_LEGAL");
			TranslationMgr.GetString("STR_TAP_TO_CONTINUE");

			TranslationMgr.GetString("STR_LOADING_TIP_1");
			TranslationMgr.GetString("STR_LOADING_TIP_2");
			TranslationMgr.GetString("STR_LOADING_TIP_3");
			TranslationMgr.GetString("STR_LOADING_TIP_4");
			TranslationMgr.GetString("STR_LOADING_TIP_5");
			TranslationMgr.GetString("STR_LOADING_TIP_6");
			TranslationMgr.GetString("STR_LOADING_TIP_7");
			TranslationMgr.GetString("STR_LOADING_TIP_8");
		}

		protected internal override void OnInitialize()
		{
			base.OnInitialize();
			// Without a valid GameApp no listener is added, so neither handler runs and the window
			// never navigates on its own.
			if(!GameApp.IsInstanceValid)
				return;
			
			GameApp app = GameApp.Instance; 
			app.OnAppReadyEvent.AddListener(OnAppReadyEventHandler);			
			userLoader.OnUserDataReadyEvent.AddListener(OnUserLoaderReadyEventHandler);
		}
		
		protected internal override void OnTerminate()
		{
			if (GameApp.IsInstanceValid)
			{
				userLoader.OnUserDataReadyEvent.RemoveListener(OnUserLoaderReadyEventHandler);
				GameApp.Instance.OnAppReadyEvent.RemoveListener(OnAppReadyEventHandler);
			}

			base.OnTerminate();
		}
		
		protected internal override void OnPreShow(bool _forward)
		{
			base.OnPreShow(_forward);
			// A loading window with no configuration is shown as the splash appears. The garage
			// configuration is only supplied later.
			WindowMgr.ShowLoading(null);
		}
		#endregion
		

		#region Listener

		private void OnAppReadyEventHandler()
		{
			userLoader.enabled = true;
		}

		private void OnUserLoaderReadyEventHandler()
		{
			// WindowId.NONE leaves the splash in place with nothing loaded.
			if(NextWindow != WindowId.NONE)
			{
				//First, we load wait resources for next level and display a loading window
				LoadGarageConfiguration.NextLevelLoader = GarageLevelLoader;

                // GarageLevelLoader is set on the shared configuration asset just before
                // ShowLoading reads it.
                WindowMgr.ShowLoading(LoadGarageConfiguration);
            
				//Second, we go to window garage
				WindowMgr.NavigateTo(NextWindow, null, false, NavigationActionPriority.ExecuteIfReady);
			}
		}
		#endregion
	}
}
