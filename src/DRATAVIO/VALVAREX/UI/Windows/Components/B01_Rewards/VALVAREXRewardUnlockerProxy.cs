/*
 * Shows one reward-unlocker slot as empty, counting down or ready to claim, with a video-skip
 * label worked out from the tweaks data. OnEnable caches the spawn manager and tweaks data, then
 * refreshes the view. Claiming passes the unlocker to the shared BoxOpenerProxy and subscribes to
 * its continue event; the handler unsubscribes, empties the slot and refreshes the owning list. A
 * successful hard-currency unlock goes through the same claim path.
 */
using System;
using DRATAVIO.VALVAREX.Gameplay.Rewards; 
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.UI.Components;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Localization;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.Addons.Config;
using GameLibrary.Gameplay.Rewards.Addons.Data.Implementation;
using GameLibrary.Gameplay.Rewards.UI.Windows.Components;
using GameLibrary.Gameplay.Tweaks.Addons;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace DRATAVIO.VALVAREX.UI.Windows.Components.B01_Rewards
{
    public class VALVAREXRewardUnlockerProxy : RewardUnlockerProxy
    {
        public GameObject EmptyParent;
        public GameObject HaveParent;

        public GameObject ShowIsReady;

        public TMP_Text EmptyLabel;
        public TMP_Text ReadyLabel;
        public TMP_Text ClaimReadyButtonLabel;
        public TMP_Text PayHardCurrencyButtonLabel;
        public TMP_Text VideoSkipButtonLabel;
        public TMP_Text VideoX2ButtonLabel;

        public MisteryBoxVisual MisteryBox;

        /// <summary>
        /// Assigned by VALVAREXRewardUnlockerList for each created slot rather than in the
        /// inspector; a null value makes FreeClaimClick fall back to the base claim.
        /// </summary>
        [HideInInspector]
        public BoxOpenerProxy RewardOpenerProxy;
        
        /// <summary>
        /// Also set by the list; shown while the slot holds an unlocker and hidden while it is
        /// empty.
        /// </summary>
        [HideInInspector]
        public GameObject blockInventaryBoxesBanner;

        private VALVAREXRewardSpawner m_spawnMgr;
        /// <summary>
        /// Read by both click handlers and by the skip label; stays null when the tweaks addon is
        /// missing or its data is of another type.
        /// </summary>
        private VALVAREXTweaksData m_tweaksData;

        protected override bool AutoTranslateOnEnable
        {
            get { return true; }
        }

        protected override void DoTranslateImpl()
        {
            base.DoTranslateImpl();

            EmptyLabel.text = TranslationMgr.GetString("STR_FREE_ROAM_EMPTY_DESCRIPTION");
            ClaimReadyButtonLabel.text = TranslationMgr.GetString("STR_FREE_ROAM_CLAIM_REWARDS");
            PayHardCurrencyButtonLabel.text = TranslationMgr.GetString("STR_FREE_ROAM_OPEN_NOW");
            VideoX2ButtonLabel.text = TranslationMgr.GetString("STR_FREE_ROAM_CLAIM");
            ReadyLabel.text = TranslationMgr.GetString("STR_FREE_ROAM_READY");
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Without a valid GameApp, both caches stay null and no refresh happens here.
            if (!GameApp.IsInstanceValid)
                return;

            GameApp app = GameApp.Instance;
            RewardBackendAddon rAddon = app.GetAddon<IBackendAddon>(RewardBackendAddon.ADDON_TOKEN) as RewardBackendAddon;
            if (rAddon != null)
            {
                m_spawnMgr = (VALVAREXRewardSpawner)((RewardBackendAddonConfig)rAddon.AddonConfig).SpawnManager;
            }

            var tAddon = GameApp.Instance.GetAddon<IBackendAddon>(TweaksBackendAddon.ADDON_TOKEN) as TweaksBackendAddon;
            // A missing tweaks addon returns before the refresh at the end, although the spawn
            // manager may already be cached.
            if (tAddon == null)
                return;

            m_tweaksData = tAddon.Data as VALVAREXTweaksData;
            
            UpdateUIState();
        }

        protected override void OnDisable()
        {
            m_tweaksData = null;
            m_spawnMgr = null;
            
            base.OnDisable();
        }

        public override void FreeClaimClick()
        {
            if (RewardOpenerProxy != null)
            {
                // The opener raises one shared event, so the slot subscribes right before handing
                // over its unlocker and unsubscribes in OnContinueEventHandler.
                RewardOpenerProxy.OnContinueEvent.AddListener(OnContinueEventHandler);
                RewardOpenerProxy.SetUnlocker(Item);
            }
            else
            {
                base.FreeClaimClick();
            }
        }

        /// <summary>
        /// Takes a video's skip time off the unlock, as P304 does.
        /// </summary>
        public void VideoSkipClick()
        {
            // The skip length comes from the whole seconds still pending; UpdateUIState is handed
            // over as the callback that redraws the slot.
            VALVAREX_Inventory_SkipTimePopup.SkipTimeWithVideo(Item, m_tweaksData.GetVideoAdsSkipSeconds((int)Item.RealPendingTime.TotalSeconds),
                "chest_skip_incentivized", UpdateUIState);
        }

        /// <summary>
        /// Ends the unlock at once for hard currency, as P305 does, and opens the box.
        /// </summary>
        public void PayHardCurrencyClick()
        {
            // The price is looked up from the whole seconds of Time2Display; only a true result
            // from UnlockNow opens the box.
            if (VALVAREX_Inventory_UnLockWithHardCurrencyPopUp.UnlockNow(Item, m_tweaksData.GetUnlockHardCurrencyPrice((int)Item.Time2Display.TotalSeconds)))
            {
                FreeClaimClick();
            }
        }

        private void OnContinueEventHandler()
        {
            if (RewardOpenerProxy != null)
            {
                // Unsubscribes first so that a later continue for another slot cannot clear this
                // one.
                RewardOpenerProxy.OnContinueEvent.RemoveListener(OnContinueEventHandler);
            }
            // Sets the slot's item to null and refreshes the owning list once the box has been
            // claimed.
            SetData(m_owner, null);
            m_owner.Refresh();
        }

        protected override void UpdateUIState()
        {
            base.UpdateUIState();

            if (Item != null)
            {
                EmptyParent.SetActive(false);
                // Unity's bool conversion treats a missing or destroyed object as false, so the
                // banner object is optional.
                if (blockInventaryBoxesBanner)
                    blockInventaryBoxesBanner.SetActive(true);
                    
                HaveParent.SetActive(true);

                bool canClaim = Item.CanBeClaim;

                ShowIsReady.SetActive(canClaim);
                ReadyLabel.gameObject.SetActive(canClaim);
                CountDownTimerLabel.gameObject.SetActive(!canClaim);

                // The skip label is built only while counting down, and only when tweaks data and
                // translations are available. For example, 5400 skip seconds make t 1 h 30 min;
                // TotalHours of 1.5 truncates to 1, which picks the singular hour key formatted
                // with 1, and the 30 minutes append the minutes string. If the pending time is
                // shorter than the skip, or the skip is 0, the label offers to skip all the time
                // instead.
                if (!canClaim && m_tweaksData != null && TranslationMgr != null)
                {
                    int seconds = m_tweaksData.GetVideoAdsSkipSeconds((int)Item.RealPendingTime.TotalSeconds);
                    TimeSpan t = new TimeSpan(0, 0, seconds);
                    if (Item.RealPendingTime.TotalSeconds >= seconds && seconds != 0)
                    {
                        VideoSkipButtonLabel.text = string.Format(
                            TranslationMgr.GetPluralString("STR_FREE_ROAM_SKIP_HOUR", "STR_FREE_ROAM_SKIP_HOURS",
                                (long)t.TotalHours),
                            (int)t.TotalHours);
                        if (t.Minutes != 0)
                        {
                            VideoSkipButtonLabel.text +=
                                string.Format(TranslationMgr.GetString("STR_FREE_ROAM_SKIP_AND_MINUTES", t.Minutes),
                                    t.Minutes);
                        }
                    }
                    else
                    {
                        VideoSkipButtonLabel.text = TranslationMgr.GetString("STR_FREE_ROAM_SKIP_ALL_TIME");
                    }
                }
                // The box visual is set only with a cached spawn manager, and it idles only when
                // the unlocker can be claimed.
                if (m_spawnMgr != null)
                {
                    MisteryBox.SetRewardVisualRepresentation(Item.Reward);
                    if (canClaim)
                        MisteryBox.StartIdleAnimation();
                }
            }
            else
            {
                EmptyParent.SetActive(true);
                if (blockInventaryBoxesBanner)
                    blockInventaryBoxesBanner.SetActive(false);
                HaveParent.SetActive(false);
            }
        }
    }
}
