/*
 * Checks the state after a first start, with the welcome screen over the garage and a saved user
 * file, and checks that a second start reloads a saved wallet change.
 */
using System.IO;
using DRATAVIO.VALVAREX.GarageCameraSystem;
using DRATAVIO.VALVAREX.UI.Windows;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Windows.Database;
using StandIn;
using Xunit;

namespace Game.Tests
{
    public class StartTests : GameRun
    {
        [Fact]
        public void StartShowsTheWelcomeScreenOverTheGarageAndASecondStartLoadsTheSavedUser()
        {
            Start();
            // The garage level loads at the end of the frame; C01 looks for its cameras every half second.
            Player.Wait(1f);

            C01_WelcomeScreenWindowViewController welcome = Find<C01_WelcomeScreenWindowViewController>();
            Assert.Equal(WindowId.C01_WelcomeScreen, WindowMgr.CurrentWindow.WindowId);
            Assert.Equal("Tap to continue", welcome.TapToStartLabel.text);
            Assert.Null(Find<DRATAVIO.VALVAREX.UI.Loading.VALVAREXLoadingWindowViewController>());
            GarageCameraManager cameras = Find<GarageCameraManager>();
            // Once the garage cameras are found, the selection camera is the active one.
            Assert.Equal(cameras.SelectionCamera, cameras.ActiveCamera);
            // user.json exists under DataPath after the first start, with no explicit save call.
            Assert.True(File.Exists(Path.Combine(DataPath, "user.json")));
            Assert.Empty(Player.Errors);

            // Five Soft are earned and saved before restarting, so the reloaded wallet must hold
            // the old amount plus 5.
            uint soft = GameApp.Instance.UserMgr.GetCurrentUser.Wallet.GetQuantityOfCurrency("Soft");
            GameApp.Instance.UserMgr.GetCurrentUser.Wallet.EarnOfCurrency("Soft", 5);
            GameApp.Instance.RequestSaveGame();
            Start();

            Assert.Equal(soft + 5, GameApp.Instance.UserMgr.GetCurrentUser.Wallet.GetQuantityOfCurrency("Soft"));
        }
    }
}
