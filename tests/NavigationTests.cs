/*
 * Covers the window manager's stack: navigating between windows and back, popups stacked over a
 * window, a delayed input that shows the loading window, and the pause that loading applies. The
 * constructor calls Start, and xUnit builds a new instance for each test, so every test begins
 * from a freshly started game.
 */
using DRATAVIO.VALVAREX.Audio.ManagerAudio;
using DRATAVIO.VALVAREX.UI.Windows;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Input.Model.Navigation;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.OnLine.Time.Addons;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class NavigationTests : GameRun
    {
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
            // Making Splash current again from C01 hides C01, so Find no longer returns its
            // controller until Back restores it.
            WindowMgr.NavigateTo(WindowId.Splash);
            Assert.Equal(WindowId.Splash, WindowMgr.CurrentWindow.WindowId);
            Assert.Null(Find<DRATAVIO.VALVAREX.UI.Windows.C01_WelcomeScreenWindowViewController>());

            WindowMgr.Back();
            Assert.Equal(WindowId.C01_WelcomeScreen, WindowMgr.CurrentWindow.WindowId);
            Assert.True(WindowMgr.CurrentWindow.Controller.isActiveAndEnabled);
        }

        [Fact]
        public void APopupIsConfiguredAndTranslatedGoesToTheBackgroundUnderAnotherAndHides()
        {
            // Its language is read from the stored settings when it is configured, before it is translated.
            WindowMgr.NavigateTo(WindowId.B07_Configuration);
            B07_ConfigurationWindowViewController settings = Find<B07_ConfigurationWindowViewController>();
            Assert.Equal("Settings", settings.PopupTitleLabel.text);
            Assert.True(settings.InputBack.enabled);

            Click("RateUsButton");
            Assert.Equal(WindowId.B13_RateUs, WindowMgr.CurrentPopup.WindowId);
            // While Rate Us covers it, the settings popup's back input is disabled; closing Rate
            // Us with one InputBack tap enables it again.
            Assert.False(settings.InputBack.enabled);
            Click("InputBack");
            Assert.True(settings.InputBack.enabled);

            Assert.False(ManagerAudio.Instance.IsCarFxMuted);
            Click("InputBack");
            Assert.Null(WindowMgr.CurrentPopup);
            // Closing settings leaves no popup, and the asserts expect car sound effects to be
            // muted afterwards, though they were unmuted while it was open.
            Assert.True(ManagerAudio.Instance.IsCarFxMuted);
        }

        [Fact]
        public void APopupOpensOverTheWindowAndItsOkGoesBackOnlyWhileInteractable()
        {
            WindowMgr.NavigateTo(WindowId.P400_Error);
            Assert.Equal(WindowId.P400_Error, WindowMgr.CurrentPopup.WindowId);
            // The window under the popup stays active.
            Assert.True(WindowMgr.CurrentWindow.Controller.isActiveAndEnabled);
            Button ok = Find<P400_ErrorWindowViewController>().InputBack.GetComponent<Button>();

            // With the button not interactable, invoking its onClick listeners directly still
            // leaves the popup open.
            ok.interactable = false;
            ok.onClick.Invoke();
            Assert.NotNull(WindowMgr.CurrentPopup);

            ok.interactable = true;
            Click("InputBack");
            Assert.Null(WindowMgr.CurrentPopup);
            Assert.Equal(WindowId.C01_WelcomeScreen, WindowMgr.CurrentWindow.WindowId);
        }

        [Fact]
        public void WindowInputFiresItsEventShowsTheLoadingAndNavigatesAfterItsDelay()
        {
            WindowMgr.NavigateTo(WindowId.P402_Error);
            InputWindowNavigation input = Find<P402_ErrorWindowViewController>().GetComponentInChildren<InputWindowNavigation>();
            // Loading is enabled with a one-second start delay. After one settle the action event
            // has fired once and the loading window shows, but C01 is still current. After 1.1 s,
            // past the delay, A03 is current.
            input.UseLoadingWindow = true;
            input.StartDelay = 1f;
            int fired = 0;
            input.OnActionEvent.AddListener(() => fired++);

            Click("Go2ZoneButton");
            Player.Settle();
            Assert.Equal(1, fired);
            Assert.NotNull(Find<DRATAVIO.VALVAREX.UI.Loading.VALVAREXLoadingWindowViewController>());
            Assert.Equal(WindowId.C01_WelcomeScreen, WindowMgr.CurrentWindow.WindowId);

            Player.Wait(1.1f);
            Assert.Equal(WindowId.A03_ModeSelectionZones, WindowMgr.CurrentWindow.WindowId);
        }

        [Fact]
        public void TheLoadingWindowPausesTheGameWhileShown()
        {
            TimeManagerBackendAddon time = GameApp.Instance.GetAddon<IBackendAddon>(TimeManagerBackendAddon.ADDON_TOKEN) as TimeManagerBackendAddon;

            // Showing loading pauses the time addon and sets Time.timeScale to 0. Hiding it
            // resumes the addon and restores 1.
            WindowMgr.ShowLoading(null);
            Assert.True(time.IsPaused);
            Assert.Equal(0f, Time.timeScale);

            WindowMgr.HideLoading();
            Assert.False(time.IsPaused);
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
