/*
 * Drives one inventory slot of a reward-chest panel by choosing one of four views (empty, stored,
 * unlocking, ready to claim) from saved reward data, moving the single mystery-box visual under
 * that view's anchor and filling the timer labels. Initialize stores the user data, the reward
 * addon, the slot index and the owning controller, then calls CheckChestSlotState.
 * CheckChestSlotState is the one place that decides the view, and it runs again whenever a pop-up
 * closes or a claim finishes. Pop-ups are opened through the window manager with shared
 * configuration objects; the slot fills them with its own data and subscribes to their close
 * events, and the handlers unsubscribe. Each slot compares only unlocker slot 0 with its own
 * index.
 */
using GameLibrary.Core.App;
using GameLibrary.Core.Debugging;
using GameLibrary.Core.Services;
using GameLibrary.Core.UI.Localization;
using GameLibrary.Core.UI.Windows.Controller;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.Data;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using GameLibrary.OnLine.Monetization.SaveGame.Data;
using GameLibrary.OnLine.Time.SaveGame;
using GameLibrary.OnLine.Time.Utils;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

using DRATAVIO.VALVAREX.UI.Components;
using DRATAVIO.VALVAREX.SaveGame;
using GameLibrary.Core.SaveGame.Data;
using DRATAVIO.VALVAREX.UI.Windows.Database;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.Analytics.Data;

namespace DRATAVIO.VALVAREX.UI.Windows.Components.B001_Rewards
{
    public class VALVAREX_Inventory_RewardChest : LocalizableMonoBehaviour
    {
        [Header("Mistery Box")]
        public MisteryBoxVisual misteryBoxVisual;

        [Header("Empty View")]
        public RectTransform EmptyView;
        public TMP_Text lb_EmptyText;

        [Header("Stored View")]
        public RectTransform StoredView;
        public TMP_Text lb_TimerStoredView;
        public TMP_Text lb_UnlockButton;
        public TMP_Text lb_LockedTitleStoredView;
        public Button UnlockButton;
        /// <summary>
        /// Anchor the mystery box is parented to in the stored view; the unlocking and claim views
        /// have their own anchors.
        /// </summary>
        public RectTransform Stored_MisteryBoxPather;

        [Header("Unlocking View")]
        public RectTransform UnlockingView;
        public TMP_Text lb_TimerUnlockingView;
        public TMP_Text lb_SkipTimeButton;
        public RectTransform Unlocking_MisteryBoxPather;

        [Header("Claim View")]
        public RectTransform ClaimView;

        public TMP_Text lb_ClaimButton;
        public RectTransform Claim_MisteryBoxPather;

        [Header("SkipTimePopUP")]
        public WindowId skipTimePopUpID;
        /// <summary>
        /// Shared configuration object that is overwritten before every navigation. Listeners added
        /// to its OnCloseClickEvent stay until a handler removes them.
        /// </summary>
        public P304_RewardsWindowConfiguration skipTimePopUPConfiguration;

        [Header("ClaimChestPopUp")]
        public WindowId ClaimChestPopUpID;
        public P303_RewardsWindowConfiguration claimChestPopUPConfiguration;

        [Header("UnlockWithHardCurrencyPopUP")]
        public WindowId UnlockWithHardCurrencyPopUPID;
        public P305_RewardsWindowConfiguration UnlockWithHardCurrencyPopUPConfiguration;

        [Header("RewardOpenerPopUP")]
        public WindowId RevealWindowId;
        public P301_RewardsWindowConfiguration RevealWindowConfiguration;
        private WindowManager m_windowMgr;
        private M300_ChestRewardsInventoryController ChestRewardsViewController;
        /// <summary>
        /// Last view set. UpdateTimers only refreshes the timer while this is unlocking.
        /// </summary>
        private ChestState chestState;

        private RewardAddonUserData m_theRewardAddonUserData;
        private RewardBackendAddon m_rewardAddon;
        /// <summary>
        /// Reward currently shown, read either from the inventory slot or from the unlocker that
        /// took it.
        /// </summary>
        private RewardItem rewardItem;
        private RewardUnlocker m_reward2Unlock;

        /// <summary>
        /// Index into RewardInventorySlots, also compared with the unlocker's SourceInventorySlot.
        /// It must be inside that array's range, because CheckChestSlotState indexes the array
        /// directly.
        /// </summary>
        private int slotIndex;

        //---

        public void Initialize(RewardAddonUserData rewardData, RewardBackendAddon rewardAddon, int index, M300_ChestRewardsInventoryController chestRewardWindowController, WindowManager windowMgr)
        {
            m_windowMgr = windowMgr;
            m_theRewardAddonUserData = rewardData;
            m_rewardAddon = rewardAddon;

            slotIndex = index;
            ChestRewardsViewController = chestRewardWindowController;
            // The view is decided straight away, so the data fields must be set before this call.
            CheckChestSlotState();
        }
        //---

        public void CheckChestSlotState()
        {
            // Null data or an empty unlocker array gives the empty view even if the inventory slot
            // holds an item, because the method returns early.
            if (m_theRewardAddonUserData == null || m_theRewardAddonUserData.RewardUnlockerSlots.Length <= 0)
            {
                SetEmptyView();
                return;
            }

            // Example with slotIndex 2: an unlocker whose source is 2 gives the claim view if
            // CanBeClaim is true and the unlocking view otherwise. An unlocker from slot 0 plus an
            // item in slot 2 gives the stored view. An unlocker from slot 0 and a null slot 2
            // gives the empty view.
            m_reward2Unlock = m_theRewardAddonUserData.RewardUnlockerSlots[0];
            // A matching unlocker shows this slot as busy even when its inventory entry is null.
            if (m_theRewardAddonUserData.RewardInventorySlots[slotIndex] != null || (m_reward2Unlock != null && m_reward2Unlock.SourceInventorySlot == slotIndex))
            {
                if (m_reward2Unlock != null && m_reward2Unlock.SourceInventorySlot == slotIndex)
                {
                    // The reward comes from the unlocker because the inventory entry may no longer
                    // hold it.
                    rewardItem = m_reward2Unlock.Reward;

                    if (m_reward2Unlock.CanBeClaim)
                    {
                        SetClaimView();
                    }
                    else
                    {
                        //Esta desbloqueando, y cambiara a Disponible
                        SetUnlockingView();
                    }
                }
                else
                {
                    //Es la primera vez que entra en la ventana y esta guardado aqui
                    rewardItem = m_theRewardAddonUserData.RewardInventorySlots[slotIndex];
                    SetStoredView();
                }
            }
            else
            {
                SetEmptyView();
            }
        }

        //---

        protected override bool AutoTranslateOnEnable
        {
            get
            {
                // Labels are translated again each time the component is enabled.
                return true;
            }
        }
        //---

        protected override void DoTranslateImpl()
        {
            lb_EmptyText.text = TranslationMgr.GetString("STR_FREE_ROAM_EMPTY_SLOT");
            lb_UnlockButton.text = TranslationMgr.GetString("STR_FREE_ROAM_UNLOCK");
            lb_LockedTitleStoredView.text = TranslationMgr.GetString("STR_FREE_ROAM_LOCKED");
            lb_SkipTimeButton.text = TranslationMgr.GetString("STR_FREE_ROAM_SKIP_ALL_TIME");
            lb_ClaimButton.text = TranslationMgr.GetString("STR_FREE_ROAM_CLAIM");
        }

        //---

        public void UnlockChest()
        {
            // Switches to the unlocking panels without ConfigureChestVisualRepresentation, so the
            // box keeps its current parent and the timer text is not refreshed here.
            chestState = ChestState.unlocking;

            if (rewardItem != null)
            {
                misteryBoxVisual.SetRewardVisualRepresentation(rewardItem);
            }
            
            EmptyView.gameObject.SetActive(false);
            StoredView.gameObject.SetActive(false);
            UnlockingView.gameObject.SetActive(true);
            ClaimView.gameObject.SetActive(false);
        }
        //---
        private void SetEmptyView()
        {
            // No reward is passed, so the box is only hidden and moved back under this slot.
            chestState = ChestState.empty;
            ConfigureChestVisualRepresentation(chestState);
            EmptyView.gameObject.SetActive(true);
            StoredView.gameObject.SetActive(false);
            UnlockingView.gameObject.SetActive(false);
            ClaimView.gameObject.SetActive(false);
        }
        //---
        private void SetStoredView()
        {
            chestState = ChestState.stored;
            ConfigureChestVisualRepresentation(chestState, rewardItem);

            //update timers
            TimeSpan reward2UnlockTime = new TimeSpan(0, 0, rewardItem.RequiredTime2UnlockInSeconds);
            lb_TimerStoredView.text = TimeUtils.GetDisplayTime(reward2UnlockTime);

            EmptyView.gameObject.SetActive(false);
            StoredView.gameObject.SetActive(true);
            UnlockingView.gameObject.SetActive(false);
            ClaimView.gameObject.SetActive(false);
        }
        //---
        private void SetUnlockingView()
        {
            chestState = ChestState.unlocking;
            ConfigureChestVisualRepresentation(chestState, rewardItem);
            //update timers
            lb_TimerUnlockingView.text = TimeUtils.GetDisplayTime(m_reward2Unlock.Time2Display);

            EmptyView.gameObject.SetActive(false);
            StoredView.gameObject.SetActive(false);
            UnlockingView.gameObject.SetActive(true);
            ClaimView.gameObject.SetActive(false);
        }
        //---
        private void SetClaimView()
        {
            chestState = ChestState.toclaim;
            ConfigureChestVisualRepresentation(chestState, rewardItem);
            EmptyView.gameObject.SetActive(false);
            StoredView.gameObject.SetActive(false);
            UnlockingView.gameObject.SetActive(false);
            ClaimView.gameObject.SetActive(true);
        }
        //---
        public void UnlockChestButtonClic()
        {
            // With nothing stored in the slot, the click only logs an error.
            if (rewardItem == null)
            {
                Debug.LogError("Item Null :(");
                return;
            }

            // On success the addon has filled unlocker slot 0, so the unlocker and reward are read
            // from there again. When the call returns false, the hard-currency pop-up is offered
            // instead.
            if (m_rewardAddon.Start2UnlockFromInventory(rewardItem))
            {
                m_reward2Unlock = m_theRewardAddonUserData.RewardUnlockerSlots[0];
                rewardItem = m_reward2Unlock.Reward;
                SetUnlockingView();
                //Analytics
                new ItemActivatedAnalyticsAction(rewardItem).Send();
            }
            else
            {
                ShowUnlokWithCurrencyPopUP();
                return;
            }
        }

        //---

        public void ShowSkipTimePopUP()
        {
            // The pop-up gets this slot, the controller and the current unlocker, so it can act on
            // the same data and call back into this slot.
            skipTimePopUPConfiguration.index = slotIndex;
            skipTimePopUPConfiguration.rewardAddon = m_rewardAddon;
            skipTimePopUPConfiguration.rewardData = m_theRewardAddonUserData;
            skipTimePopUPConfiguration._UI_InventoryChestSlot = this;
            skipTimePopUPConfiguration.WindowViewController = ChestRewardsViewController;
            skipTimePopUPConfiguration.Reward2Unlock = m_reward2Unlock;
            // A listener is added on every show; SkipTimeButtonClick removes it again.
            skipTimePopUPConfiguration.OnCloseClickEvent.AddListener(SkipTimeButtonClick);

            m_windowMgr.NavigateTo(skipTimePopUpID, skipTimePopUPConfiguration);
        }

        //---

        public void ShowUnlokWithCurrencyPopUP()
        {
            UnlockWithHardCurrencyPopUPConfiguration.index = slotIndex;
            UnlockWithHardCurrencyPopUPConfiguration.rewardAddon = m_rewardAddon;
            UnlockWithHardCurrencyPopUPConfiguration.rewardData = m_theRewardAddonUserData;
            UnlockWithHardCurrencyPopUPConfiguration._UI_InventoryChestSlot = this;
            UnlockWithHardCurrencyPopUPConfiguration.WindowViewController = ChestRewardsViewController;
            UnlockWithHardCurrencyPopUPConfiguration.Reward2Unlock = m_reward2Unlock;
            // This pop-up closes through SkipTimeButtonClick too, which removes the listener.
            UnlockWithHardCurrencyPopUPConfiguration.OnCloseClickEvent.AddListener(SkipTimeButtonClick);

            m_windowMgr.NavigateTo(UnlockWithHardCurrencyPopUPID, UnlockWithHardCurrencyPopUPConfiguration);
        }

        //---

        public void ShowClaimRewardChestPopUP()
        {
            claimChestPopUPConfiguration.index = slotIndex;
            claimChestPopUPConfiguration.rewardAddon = m_rewardAddon;
            claimChestPopUPConfiguration.rewardData = m_theRewardAddonUserData;
            claimChestPopUPConfiguration._UI_InventoryChestSlot = this;
            claimChestPopUPConfiguration.WindowViewController = ChestRewardsViewController;
            claimChestPopUPConfiguration.Reward2Unlock = m_reward2Unlock;

            // BackFromClaimChestPopUP removes this listener when it runs.
            claimChestPopUPConfiguration.OnCloseClickEvent.AddListener(BackFromClaimChestPopUP);

            m_windowMgr.NavigateTo(ClaimChestPopUpID, claimChestPopUPConfiguration);
        }

        //---

        public void SkipTimeButtonClick()
        {
            // The view is re-evaluated first, then the listener is removed from both pop-up
            // configurations that may have added it.
            CheckChestSlotState();
            skipTimePopUPConfiguration.OnCloseClickEvent.RemoveListener(SkipTimeButtonClick);
            UnlockWithHardCurrencyPopUPConfiguration.OnCloseClickEvent.RemoveListener(SkipTimeButtonClick);
        }

        //---

        public void BackFromClaimChestPopUP()
        {
            CheckChestSlotState();
            claimChestPopUPConfiguration.OnCloseClickEvent.RemoveListener(BackFromClaimChestPopUP);
        }

        //---

        public void FreeClaimButtonClick()
        {
            claimChestPopUPConfiguration.OnCloseClickEvent.RemoveListener(FreeClaimButtonClick);
            // Opens the reveal window for this slot's unlocker. The claim pop-up calls this after
            // closing itself.
            OpenCardsRevealWindow(m_reward2Unlock);
        }

        //---

        public void RewardClaimedWithHardCurrency(RewardUnlocker unlockerItem)
        {
            // The hard-currency path passes its own unlocker instead of the stored one.
            OpenCardsRevealWindow(unlockerItem);
        }

        //---

        private void OnContinueEventHandler()
        {
            // Runs once per reveal because it removes itself. Clearing both references makes
            // CheckChestSlotState read everything again from the saved data.
            RevealWindowConfiguration.OnCloseClickEvent.RemoveListener(OnContinueEventHandler);

            m_reward2Unlock = null;
            rewardItem = null;
            CheckChestSlotState();
        }

        //---

        public void ResetSlotAfterClaim()
        {
            // Same reset as after the reveal window, for callers that claim without opening it.
            m_reward2Unlock = null;
            rewardItem = null;
            CheckChestSlotState();
        }

        //---

        public void OpenCardsRevealWindow(RewardUnlocker _unlocker)
        {
            RevealWindowConfiguration.Reward2Open = _unlocker;
            // Subscribing here means closing the reveal window resets this slot.
            RevealWindowConfiguration.OnCloseClickEvent.AddListener(OnContinueEventHandler);
            m_windowMgr.NavigateTo(RevealWindowId, RevealWindowConfiguration);
        }

        //---

        public void OpenCardsRevealWindow_Popups()
        {
            // Reuses whatever Reward2Open was set last and adds no close listener, so the slot is
            // not reset when this window closes.
            m_windowMgr.NavigateTo(RevealWindowId, RevealWindowConfiguration);
        }

        //---

        public void UpdateTimers()
        {
            // Only a visible slot in the unlocking state refreshes its timer.
            if (chestState == ChestState.unlocking && isActiveAndEnabled)
            {
                //update timers
                lb_TimerUnlockingView.text = TimeUtils.GetDisplayTime(m_reward2Unlock.Time2Display);
            }
        }

        //---

        private void ConfigureChestVisualRepresentation(ChestState state, RewardItem rewardItem = null)
        {
            // worldPositionStays is false, so the box keeps its local layout and snaps onto the
            // new anchor.
            switch (state)
            {
                case ChestState.empty:
                    {
                        misteryBoxVisual.transform.SetParent(transform, worldPositionStays: false);
                        misteryBoxVisual.gameObject.SetActive(false);
                        break;
                    }
                case ChestState.stored:
                    {
                        // With a null reward the box keeps its previous look and is only shown and
                        // moved.
                        if (rewardItem != null)
                        {
                            misteryBoxVisual.SetRewardVisualRepresentation(rewardItem);
                        }
                        misteryBoxVisual.gameObject.SetActive(true);
                        misteryBoxVisual.transform.SetParent(Stored_MisteryBoxPather, worldPositionStays: false);
                        break;
                    }
                case ChestState.unlocking:
                    {
                        if (rewardItem != null)
                        {
                            misteryBoxVisual.SetRewardVisualRepresentation(rewardItem);
                        }
                        misteryBoxVisual.gameObject.SetActive(true);
                        misteryBoxVisual.transform.SetParent(Unlocking_MisteryBoxPather, worldPositionStays: false);
                        break;
                    }
                case ChestState.toclaim:
                    {
                        if (rewardItem != null)
                        {
                            misteryBoxVisual.SetRewardVisualRepresentation(rewardItem);
                        }
                        misteryBoxVisual.gameObject.SetActive(true);
                        misteryBoxVisual.transform.SetParent(Claim_MisteryBoxPather, worldPositionStays: false);
                        break;
                    }
            }
        }
    }        
}
