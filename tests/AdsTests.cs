using System;
using System.Linq;
using AdsSdk;
using DRATAVIO.VALVAREX.Gameplay.Revenue;
using DRATAVIO.VALVAREX.UI.Utils;
using DRATAVIO.VALVAREX.UI.Windows;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using GameLibrary.Revenue.Ads.Addons.Config;
using GameLibrary.Revenue.Ads.IronSource.Addons;
using GameLibrary.Revenue.IAP.Addons;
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


        // Adds the behaviour, inactive, so its fields are set before it first enables, as in a prefab.
        private static T Behaviour<T>( Action<T> _setUp ) where T : Component
        {
            GameObject go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            T behaviour = go.AddComponent<T>();
            _setUp(behaviour);
            go.SetActive(true);
            return behaviour;
        }

        private static void Reachable( bool _reachable )
        {
            Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABLE", _reachable ? null : "0");
            Player.Wait(1.5f);
        }

        [Fact]
        public void WithoutInternetButtonsTurnOffAndObjectsSwitchEvenAfterAReenable()
        {
            Button button = new GameObject("Buy").AddComponent<Button>();
            GameObject offline = new GameObject("Offline");
            Buttons_NoInternetBehaviour buttons = Behaviour<Buttons_NoInternetBehaviour>(b => b.targetButtons = new[] { button });
            Object_NoInternetBehaviour objects = Behaviour<Object_NoInternetBehaviour>(o => { o.targetObject = new[] { offline }; o.DeactivateWithNoInternet = false; });
            objects.gameObject.SetActive(false);
            objects.gameObject.SetActive(true);

            Reachable(false);
            Assert.False(button.interactable);
            Assert.True(offline.activeSelf);

            Reachable(true);
            Assert.True(button.interactable);
            Assert.False(offline.activeSelf);
        }

        [Fact]
        public void VideoRewardsNeedInternetAVideoAndADailyVideoLeft()
        {
            Button claimx2 = new GameObject("Claimx2").AddComponent<Button>();
            Behaviour<Buttons_NoInternetVideoRewardBehaviour>(b => b.targetButtons = new[] { claimx2 });
            GameObject noVideo = new GameObject("NoVideo");
            Object_NoVideoBehaviour objects = Behaviour<Object_NoVideoBehaviour>(o => o.targetObject = new[] { noVideo });
            Assert.False(noVideo.activeSelf);

            Rewards.ConsumeDailyVideo();
            Rewards.ConsumeDailyVideo();
            Rewards.ConsumeDailyVideo();
            Player.Wait(1f);
            Assert.False(claimx2.interactable);
            objects.gameObject.SetActive(false);
            objects.gameObject.SetActive(true);
            Assert.True(noVideo.activeSelf);

            string reason = null;
            ((RevenueAdsAddonConfig)GameApp.Instance.GetAddon<IronSourceRevenueAdsAddon>(IronSourceBackendAddon.ADDON_TOKEN).AddonConfig).OnIncentivizedAdNothing2ShowEvent.AddListener(r => reason = r);
            Behaviour<Buttons_NoVideo_Clic>(b => { }).GetComponent<Button>().onClick.Invoke();
            Assert.Equal("Incentivized Ad not ready", reason);
        }

        [Fact]
        public void AWatchedVideoDoublesTheRewardAndRunsItsCompletionOnlyWhenShown()
        {
            var unlocker = Rewards.GachaInventory.First();
            int completed = 0;

            Environment.SetEnvironmentVariable("ADS_VIDEO_AVAILABLE", "0");
            Assert.False(unlocker.CanUseVideos);
            Assert.False(unlocker.WatchVideo(true, "claim_x2", () => completed++));
            Assert.False(unlocker.ShouldGiveDoubleQuantity);

            Environment.SetEnvironmentVariable("ADS_VIDEO_AVAILABLE", null);
            Assert.True(unlocker.WatchVideo(true, "claim_x2", () => completed++));
            Assert.Equal(1, completed);
            Assert.True(unlocker.ShouldGiveDoubleQuantity);
        }

        [Fact]
        public void AVideoStoreItemPaysOnlyOnceItsVideoIsWatched()
        {
            TweakableVideo2CurrencyInAppPurchaseItem item = Assets.Load<TweakableVideo2CurrencyInAppPurchaseItem>("VideoSoft");
            RevenueInAppBackendAddon store = GameApp.Instance.GetAddon<RevenueInAppBackendAddon>(RevenueInAppBackendAddon.ADDON_TOKEN);
            uint soft = Wallet.GetQuantityOfCurrency("Soft");

            Environment.SetEnvironmentVariable("ADS_VIDEO_AVAILABLE", "0");
            store.BuyProductID(item);
            Assert.Equal(soft, Wallet.GetQuantityOfCurrency("Soft"));

            Environment.SetEnvironmentVariable("ADS_VIDEO_AVAILABLE", null);
            store.BuyProductID(item);
            Assert.Equal(soft + item.Quantity, Wallet.GetQuantityOfCurrency("Soft"));
            Assert.Equal(WindowId.B16_PurchaseSuccess, WindowMgr.CurrentPopup.WindowId);
        }

        [Fact]
        public void TheBoxOpenerShowsItsBannerWhileOpenAndHidesItAfter()
        {
            WindowMgr.NavigateTo(WindowId.C02_Garage);
            WindowMgr.NavigateTo(WindowId.B01_Rewards);
            B01_RewardsWindowViewController rewards = Find<B01_RewardsWindowViewController>();

            rewards.OnPurchaseGacha();
            rewards.RewardOpenerProxy.OnTapToOpenClick();
            Assert.Equal("gacha_opener", AdsNetwork.ShownBanner);

            rewards.RewardOpenerProxy.OnFastRevealClick();
            Player.Wait(2f);
            rewards.RewardOpenerProxy.OnTapContinueClick();
            Assert.Null(AdsNetwork.ShownBanner);
        }
    }
}
