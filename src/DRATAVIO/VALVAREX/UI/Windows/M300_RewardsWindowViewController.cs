/*
 * Hosts the rewards window with a gacha panel and a chest inventory panel, both optional.
 * OnInitialize finds the reward addon and the current user's reward data and hands them, with the
 * window manager, to the inventory panel; the gacha panel gets only the window manager.
 * DynamicConfigure turns the garage camera to zone selection when a camera manager exists and then
 * lets each panel configure itself.
 */
using GameLibrary.Core.App;
using GameLibrary.Core.SaveGame.Data;
using GameLibrary.Core.UI.Action.Model.StatusAction;
using GameLibrary.Core.UI.Windows;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Core.UI.Windows.Status;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.Data;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using GameLibrary.OnLine.Monetization.Addons;
using GameLibrary.OnLine.Monetization.SaveGame.Data;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.UI.Components;
using DRATAVIO.VALVAREX.UI.Windows.Components.B001_Rewards;
using DRATAVIO.VALVAREX.UI.Windows.Database;
using GameLibrary.Core.Addons.Interfaces;
using UnityEngine;
using GameLibrary.Revenue.Ads.Addons.Interfaces;
using DRATAVIO.VALVAREX.GarageCameraSystem;
using GameLibrary.Core.Debugging;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    public class M300_RewardsWindowViewController : VALVAREXNavigationWindowViewController
    {
        [Header("Windows")]
        public M300_GachaClaimController gachaClaimPanel;
        public M300_ChestRewardsInventoryController inventoryClaimPanel;
        // Shown without internet, as one of the ActiveIfNoInternetGOs.
        public TMPro.TMP_Text NoInternetLabel;

        RewardBackendAddon m_theRewardAddon = null;
        RewardAddonUserData m_theRewardAddonUserData = null;
        //---
        protected internal override void DynamicConfigure()
        {
            base.DynamicConfigure();

            // The scene may have no garage camera manager; the camera switch is then skipped.
            GarageCameraManager _gcameraMan = GameObject.FindObjectOfType<GarageCameraManager>();
            if (_gcameraMan != null)
            {
                _gcameraMan.ChangeToZoneSelectionCamera();
            }

            if (gachaClaimPanel != null)
            {
                gachaClaimPanel.DynamicConfigure();
            }
            if (inventoryClaimPanel != null)
            {
                inventoryClaimPanel.DynamicConfigure();
            }
        }
        //---
        protected internal override void OnTranslate()
        {
            base.OnTranslate();
            NoInternetLabel.text = TranslationMgr.GetString("STR_NETWORK_ERROR_BODY");
        }
        //---
        protected internal override void OnInitialize()
        {
            base.OnInitialize();
            if (!GameApp.IsInstanceValid)
            {
                // Without an app instance neither panel is initialized.
                return;
            }
            m_theRewardAddon = GameApp.Instance.GetAddon<IBackendAddon>(RewardBackendAddon.ADDON_TOKEN) as RewardBackendAddon;
            // The cast gives null when the user's addon data is not RewardAddonUserData, and that
            // null is passed to the inventory panel.
            m_theRewardAddonUserData = GameApp.Instance.UserMgr.GetCurrentUser.GetAddonData(RewardBackendAddon.ADDON_TOKEN) as RewardAddonUserData;

            if (gachaClaimPanel != null)
            {
                gachaClaimPanel.Initialize(WindowMgr);
            }
            if (inventoryClaimPanel != null)
            {
                inventoryClaimPanel.Initialize(m_theRewardAddonUserData, m_theRewardAddon, WindowMgr);
            }
        }
        //---
        protected internal override void OnTerminate()
        {
            base.OnTerminate();
        }
        //---
        protected void RequestFetchBanner()
        {
            // Asks every ads addon to fetch a banner for this window's banner position and token.
            foreach (IRevenueAdsAddon theAddon in GameApp.Instance.GetAddons<IRevenueAdsAddon>())
            {
                theAddon.RequestFetchBannerAd(BannerPosition, BannerToken);
            }
        }
        //---

        protected internal override void OnShow()
        {
            base.OnShow();
        }
        //---

        protected internal override void OnHide()
        {
            base.OnHide();
        }
        //---
    }

}
