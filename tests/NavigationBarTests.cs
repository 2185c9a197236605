/*
 * Drives the navigation bar through two garage windows, checking its title, which taps change the
 * current window, and which buttons it hides on the upgrade window.
 */
using DRATAVIO.VALVAREX.UI.Windows.Components;
using GameLibrary.Core.UI.Windows.Database;
using Xunit;

namespace Game.Tests
{
    public class NavigationBarTests : GameRun
    {
        [Fact]
        public void TheBarLeadsOnlyToTheWindowsHeldAndHidesWhatItsWindowDoesNotOffer()
        {
            Start();
            WindowMgr.NavigateTo(WindowId.M200_Garage);
            Assert.Equal("Garage", Find<NavigationBar>().TitleLabel.text);
            // Home and the game modes are windows of the larger game: their taps change nothing.
            Click("HomeButton");
            Click("GamePlayButton");
            Assert.Equal(WindowId.M200_Garage, WindowMgr.CurrentWindow.WindowId);
            // Inventory is the one tap here that moves off M200, to M300_Rewards, and Back on M201
            // later returns to that window.
            Click("InventoryButton");
            Assert.Equal(WindowId.M300_Rewards, WindowMgr.CurrentWindow.WindowId);

            WindowMgr.NavigateTo(WindowId.M201_Garage);
            NavigationBar bar = Find<NavigationBar>();
            Assert.Equal("Upgrade", bar.TitleLabel.text);
            // On M201 the bar hides both its Home button and the garage top object.
            Assert.False(bar.HomeButton.gameObject.activeInHierarchy);
            Assert.False(bar.GarageTopButton.activeInHierarchy);
            Click("BackButton");
            Assert.Equal(WindowId.M300_Rewards, WindowMgr.CurrentWindow.WindowId);
        }
    }
}
