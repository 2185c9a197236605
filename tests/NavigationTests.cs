using System.Collections.Generic;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Input.Model.Navigation;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.OnLine.Time.Addons;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class NavigationTests : GameRun
    {
        /// <summary>
        /// A popup that records the hooks the window manager runs on it.
        /// </summary>
        public class RecordingPopup : PopupWindowViewController
        {
            public static readonly List<string> Hooks = new List<string>();

            protected override void OnInitialize() { Hooks.Add("OnInitialize"); }
            protected override void StaticConfigure() { Hooks.Add("StaticConfigure"); }
            protected override void DynamicConfigure() { Hooks.Add("DynamicConfigure:" + (Configuration != null)); }
            protected override void OnTranslate() { Hooks.Add("OnTranslate"); }
            protected override void OnPreShow( bool _forward ) { Hooks.Add("OnPreShow:" + _forward); }
            protected override void OnShow() { Hooks.Add("OnShow"); }
            protected override void OnForeground() { Hooks.Add("OnForeground"); }
            protected override void OnBackground() { Hooks.Add("OnBackground"); }
            protected override void OnHide() { Hooks.Add("OnHide"); }
        }

        public NavigationTests()
        {
            Start();
        }

        [Fact]
        public void NavigatingToAWindowHidesTheCurrentOneAndBackReturnsToIt()
        {
            // Reusing a window of the stack returns to it, and the first window has no back.
            WindowMgr.NavigateTo(WindowId.Splash, null, true);
            WindowMgr.Back();
            Assert.Equal(WindowId.Splash, WindowMgr.CurrentWindow.WindowId);

            WindowMgr.NavigateTo(WindowId.C01_WelcomeScreen);
            WindowMgr.NavigateTo(WindowId.Splash);
            Assert.Equal(WindowId.Splash, WindowMgr.CurrentWindow.WindowId);
            Assert.Null(Find<DRATAVIO.VALVAREX.UI.Windows.C01_WelcomeScreenWindowViewController>());

            WindowMgr.Back();
            Assert.Equal(WindowId.C01_WelcomeScreen, WindowMgr.CurrentWindow.WindowId);
            Assert.True(WindowMgr.CurrentWindow.Controller.isActiveAndEnabled);
        }

        [Fact]
        public void APopupOpensOverTheWindowAndBackClosesIt()
        {
            WindowMgr.NavigateTo(WindowId.P400_Error);
            Assert.Equal(WindowId.P400_Error, WindowMgr.CurrentPopup.WindowId);
            Assert.True(WindowMgr.CurrentWindow.Controller.isActiveAndEnabled);

            WindowMgr.Back();
            Assert.Null(WindowMgr.CurrentPopup);
            Assert.False(WindowMgr.CurrentWindow.Controller == null);
            Assert.Equal(WindowId.C01_WelcomeScreen, WindowMgr.CurrentWindow.WindowId);
        }

        [Fact]
        public void TheManagerRunsAWindowsHooksInOrder()
        {
            RecordingPopup.Hooks.Clear();
            WindowMgr.Database.Windows.Insert(0, new WindowDatabase.Entry { Id = WindowId.P404_Purchase, Prefab = Prefabs.Template(typeof(RecordingPopup)) });

            WindowMgr.NavigateTo(WindowId.P404_Purchase, ScriptableObject.CreateInstance<PopupWindowConfiguration>());
            WindowMgr.Back();

            Assert.Equal(new[] { "OnInitialize", "StaticConfigure", "DynamicConfigure:True", "OnTranslate", "OnPreShow:True", "OnShow", "OnForeground", "OnBackground", "OnHide" }, RecordingPopup.Hooks);
        }

        [Fact]
        public void BackInputGoesBackOnlyWhileItsButtonIsInteractable()
        {
            WindowMgr.NavigateTo(WindowId.P400_Error);
            InputBackNavigation input = Prefabs.Build(typeof(InputBackNavigation)).GetComponent<InputBackNavigation>();

            input.GetComponent<Button>().interactable = false;
            Player.Execute("click InputBackNavigation", System.IO.TextWriter.Null);
            Assert.NotNull(WindowMgr.CurrentPopup);

            input.GetComponent<Button>().interactable = true;
            input.Action();
            Assert.Null(WindowMgr.CurrentPopup);
        }

        [Fact]
        public void WindowInputFiresItsEventShowsTheLoadingAndNavigatesAfterItsDelay()
        {
            InputWindowNavigation input = Prefabs.Build(typeof(InputWindowNavigation)).GetComponent<InputWindowNavigation>();
            input.WindowId = WindowId.P400_Error;
            input.UseLoadingWindow = true;
            input.StartDelay = 1f;
            int fired = 0;
            input.OnActionEvent.AddListener(() => fired++);

            input.GetComponent<Button>().onClick.Invoke();
            Player.Settle();
            Assert.Equal(1, fired);
            Assert.NotNull(Find<DRATAVIO.VALVAREX.UI.Loading.VALVAREXLoadingWindowViewController>());
            Assert.Null(WindowMgr.CurrentPopup);

            Player.Wait(1.1f);
            Assert.Equal(WindowId.P400_Error, WindowMgr.CurrentPopup.WindowId);
        }

        [Fact]
        public void TheLoadingWindowPausesTheGameWhileShown()
        {
            TimeManagerBackendAddon time = GameApp.Instance.GetAddon<IBackendAddon>(TimeManagerBackendAddon.ADDON_TOKEN) as TimeManagerBackendAddon;

            WindowMgr.ShowLoading(null);
            Assert.True(time.IsPaused);
            Assert.Equal(0f, Time.timeScale);

            WindowMgr.HideLoading();
            Assert.False(time.IsPaused);
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
