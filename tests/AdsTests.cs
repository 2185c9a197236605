/*
 * Checks how the game reacts to losing the internet connection or the ad videos: which buttons
 * turn off, which labels explain why, when the P403 error popup opens, and that rewards are given
 * only for a video actually watched. Both conditions are switched through environment variables. A
 * box unlock in the M300 inventory is the usual starting point, and Shown and Popup read the top
 * popup.
 */
using System;
using System.Linq;
using AdsSdk;
using DRATAVIO.VALVAREX.Gameplay.Revenue;
using DRATAVIO.VALVAREX.UI.Windows;
using DRATAVIO.VALVAREX.UI.Windows.Components;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Gameplay.Rewards.Addons.Data.Implementation;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class AdsTests : GameRun
    {
        public AdsTests()
        {
            Start();
        }


        private static void Reachable( bool _reachable )
        {
            // Setting the variable to null removes it, which reads as reachable. The 1.5 seconds
            // of play pass before the caller checks anything.
            Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABLE", _reachable ? null : "0");
            Player.Wait(1.5f);
        }

        // A box of _unlockSeconds in the first slot, unlocking from M300.
        private static void UnlockBox( int _unlockSeconds )
        {
            Rewards.RewardInventorySlots[0] = new RewardItemMisteryBox { RequiredTime2UnlockInSeconds = _unlockSeconds };
            WindowMgr.NavigateTo(WindowId.M300_Rewards);
            Click("UnlockButton");
        }

        // The button of that name shown on the top popup, or null.
        private static Button Shown( string _name )
        {
            // SingleOrDefault gives null when no button has that name and throws when two do.
            return WindowMgr.CurrentPopup.Controller.GetComponentsInChildren<Button>().SingleOrDefault(b => b.name == _name);
        }

        private static WindowId Popup
        {
            // Invalid stands for "no popup", so callers can compare the id without a null check.
            get { return WindowMgr.CurrentPopup == null ? WindowId.Invalid : WindowMgr.CurrentPopup.WindowId; }
        }

        [Fact]
        public void WithoutInternetTheVideoAndRealMoneyButtonsTurnOffAndTheStoreAndInventorySayWhy()
        {
            UnlockBox(10);
            // Eleven seconds outlast the 10 second unlock, so the box can be claimed before the
            // connection is cut.
            Player.Wait(11f);
            Click("ClaimButton");
            M300_RewardsWindowViewController inventory = Find<M300_RewardsWindowViewController>();
            Assert.False(inventory.NoInternetLabel.gameObject.activeSelf);

            Reachable(false);
            // Without the connection the doubled claim, which is the video option, turns off, and
            // the inventory explains why.
            Assert.False(Shown("ClaimX2Button").interactable);
            Assert.Equal("Check your internet connection and try again.", inventory.NoInternetLabel.text);
            Assert.True(inventory.NoInternetLabel.gameObject.activeSelf);

            P900_StoreWindowConfiguration gold = ScriptableObject.CreateInstance<P900_StoreWindowConfiguration>();
            gold.ShowGoldOnOpen = true;
            WindowMgr.NavigateTo(WindowId.P900_Store, gold);
            P900_StoreWindowViewController store = Find<P900_StoreWindowViewController>();
            Assert.True(store.NoInternetLabel.gameObject.activeSelf);
            // Gold: three real-money packs and a video; coins: three packs for gold and a video.
            Assert.All(store.GoldStoreParent.GetComponentsInChildren<Button>(), b => Assert.False(b.interactable));
            WindowMgr.NavigateTo(WindowId.P900_Store);
            Assert.Equal(new[] { true, true, true, false }, store.CashStoreParent.GetComponentsInChildren<PurchaseInAppWithButton>().Select(i => i.GetComponent<Button>().interactable));
            WindowMgr.NavigateTo(WindowId.B09_CurrencyShop);
            Assert.All(Find<B09_CurrencyShopWindowViewController>().GoldParentGO.GetComponentsInChildren<Button>(), b => Assert.False(b.interactable));
            WindowMgr.NavigateTo(WindowId.B11_Bundle, Assets.Load<B11_BundleWindowViewConfiguration>("StarterPackBundleConfiguration"));
            Assert.False(Find<B11_BundleWindowViewController>().BuyButton.GetComponent<Button>().interactable);

            // With the connection back, every cash store button and both "no internet" labels
            // recover.
            Reachable(true);
            Assert.True(store.CashStoreParent.GetComponentsInChildren<Button>().All(b => b.interactable));
            Assert.False(store.NoInternetLabel.gameObject.activeSelf);
            Assert.False(inventory.NoInternetLabel.gameObject.activeSelf);
        }

        [Fact]
        public void AVideoAskedForWithNoneReadyOpensP403AndGivesOnlyOnceWatched()
        {
            UnlockBox(3600);
            Click("SkipTimeButton");
            // "0" makes no video ready. The skip must then open P403, count no video watched and
            // leave the full 3600 seconds.
            Environment.SetEnvironmentVariable("ADS_VIDEO_AVAILABLE", "0");
            Click("SkipWithVideoButton");
            Assert.Equal(WindowId.P403_Error, Popup);
            Assert.Equal(0, Rewards.DailyVideosWatched);
            Assert.Equal(3600, Rewards.RewardUnlockerSlots[0].Time2Display.TotalSeconds);

            uint soft = Wallet.GetQuantityOfCurrency("Soft");
            WindowMgr.NavigateTo(WindowId.P900_Store);
            Click("PurchaseInAppWithButton 4");
            // The video offer for soft currency fails the same way and leaves the soft balance
            // unchanged.
            Assert.Equal(WindowId.P403_Error, Popup);
            Assert.Equal(soft, Wallet.GetQuantityOfCurrency("Soft"));

            // Once videos are back and the error popup is closed, the same offer pays the
            // VideoSoft quantity and opens B16.
            Environment.SetEnvironmentVariable("ADS_VIDEO_AVAILABLE", null);
            WindowMgr.Back();
            Click("PurchaseInAppWithButton 4");
            Assert.Equal(soft + Assets.Load<TweakableVideo2CurrencyInAppPurchaseItem>("VideoSoft").Quantity, Wallet.GetQuantityOfCurrency("Soft"));
            Assert.Equal(WindowId.B16_PurchaseSuccess, Popup);
        }

        [Fact]
        public void AfterTheDaysThreeVideosTheVideoButtonTurnsOffAndNoVideoOpensP403()
        {
            // The box needs 10800 seconds, and three videos leave 5400, so each video skips 1800
            // seconds. While videos remain, the popup shows no NoVideoButton.
            UnlockBox(3 * 3600);
            for (int i = 0; i < 3; i++)
            {
                Click("SkipTimeButton");
                Assert.Null(Shown("NoVideoButton"));
                Click("SkipWithVideoButton");
            }
            Assert.Equal(3, Rewards.DailyVideosWatched);
            Assert.Equal(5400, Rewards.RewardUnlockerSlots[0].Time2Display.TotalSeconds);

            // The fourth skip finds the video button turned off, and NoVideoButton opens P403
            // titled "No videos".
            Click("SkipTimeButton");
            Assert.False(Shown("SkipWithVideoButton").interactable);
            Click("NoVideoButton");
            Assert.Equal(WindowId.P403_Error, Popup);
            Assert.Equal("No videos", Find<P403_ErrorWindowViewController>().TitleLabel.text);
        }

        [Fact]
        public void TheBoxOpenerShowsItsBannerWhileOpenAndHidesItAfter()
        {
            WindowMgr.NavigateTo(WindowId.C02_Garage);
            WindowMgr.NavigateTo(WindowId.B01_Rewards);
            B01_RewardsWindowViewController rewards = Find<B01_RewardsWindowViewController>();

            rewards.OnPurchaseGacha();
            rewards.RewardOpenerProxy.OnTapToOpenClick();
            // The banner is named "gacha_opener" while the opener shows. Once the reveal ends and
            // Continue is tapped, no banner is shown.
            Assert.Equal("gacha_opener", AdsNetwork.ShownBanner);

            rewards.RewardOpenerProxy.OnFastRevealClick();
            Player.Wait(2f);
            rewards.RewardOpenerProxy.OnTapContinueClick();
            Assert.Null(AdsNetwork.ShownBanner);
        }
    }
}
