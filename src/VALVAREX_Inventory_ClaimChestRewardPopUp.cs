/*
 * Fills the pop-up that claims a ready chest, either for free or doubled after a rewarded video.
 * Initialize stores the reward data, the chest slot and the pop-up controller, and places the 3D
 * chest through the inventory controller. Claim actions only work while the initialized flag is
 * set, and OnDisable clears it, so Initialize must run each time the pop-up is shown. Claiming
 * resets the 3D visuals, closes the pop-up through its back action, then asks the slot to open the
 * reveal window.
 */
using GameLibrary.Core.Services;
using GameLibrary.Core.UI.Localization;
using GameLibrary.Core.UI.Windows.Components;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.Data;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using GameLibrary.OnLine.Time.SaveGame;
using DRATAVIO.VALVAREX.UI.Windows;
using DRATAVIO.VALVAREX.UI.Windows.Components.B001_Rewards;
using GameLibrary.OnLine.Monetization.SaveGame.Data;
using GameLibrary.OnLine.Time.Utils;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using UnityEngine.Services.Analytics;
using DRATAVIO.VALVAREX.Analytics.Data;

public class VALVAREX_Inventory_ClaimChestRewardPopUp : LocalizableMonoBehaviour
{
    public Transform ChestPosition;

    [Header("Lb References")]
    public TMP_Text lb_ClaimNowPopUp_Title;
    public TMP_Text lb_ClaimNowPopUp_ButtonClaim;
    public TMP_Text lb_ClaimNowPopUp_ButtonClaimDescription;
    public TMP_Text lb_ClaimNowPopUp_ButtonClaimX2;
    public TMP_Text lb_ClaimNowPopUp_ButtonClaimX2Description;

    private RewardAddonUserData m_rewardData;
    private RewardBackendAddon m_rewardAddon;
    private RewardUnlocker m_reward2Unlock;

    private int _rewardIndex;
    private M300_ChestRewardsInventoryController _windowViewController;
    private VALVAREX_Inventory_RewardChest m_UI_InventoryChestSlot;
    private P303_RewardsWindowViewController m_P303_RewardsWindowViewController;

    private bool initialized = false;

    /// <summary>
    /// Token passed to the video request and to its analytics event.
    /// </summary>
    public string Claimx2_VideoRewardToken = "chest_x2_incentivized";

    public void Initialize(RewardAddonUserData rewardData, RewardBackendAddon rewardAddon, int index, M300_ChestRewardsInventoryController WindowViewController, VALVAREX_Inventory_RewardChest _UI_InventoryChestSlot, RewardUnlocker _reward2Unlock, P303_RewardsWindowViewController P303_PopupController)
    {
        m_rewardData = rewardData;
        m_rewardAddon = rewardAddon;
        m_reward2Unlock = _reward2Unlock;

        _rewardIndex = index;
        _windowViewController = WindowViewController;
        m_UI_InventoryChestSlot = _UI_InventoryChestSlot;
        m_P303_RewardsWindowViewController = P303_PopupController;
        
        // Put 3D chest in place.
        if (m_reward2Unlock != null)
        {
            // The 3D chest is placed only when an unlocker was passed in.
            _windowViewController.PutChest3DVisualsInPlace(ChestPosition, m_reward2Unlock.Reward);
        }

        initialized = true;
    }

    //---

    public void Claim_x2_WithVideoReward()
    {
        // Nothing happens without data, without an unlocker, or before Initialize.
        if (m_rewardData == null || m_reward2Unlock == null || !initialized)
        {
            return;
        }

        // Claims only when the unlocker came from this pop-up's slot and is ready to claim.
        bool isCurrentSlot = m_reward2Unlock.SourceInventorySlot == _rewardIndex;
        if (initialized && isCurrentSlot && m_reward2Unlock.CanBeClaim)
        {
            // A reward already marked for double quantity is claimed without a video. Otherwise a
            // video is shown if allowed; if neither holds, the click does nothing.
            if (m_reward2Unlock.ShouldGiveDoubleQuantity)
            {
                ClaimRewardClick();
            }
            else if (m_reward2Unlock.CanUseVideos)
            {
                m_reward2Unlock.WatchVideo(true, Claimx2_VideoRewardToken, () =>
                {
                    // Runs after the video: it uses up one daily video, claims, then sends
                    // analytics.
                    m_rewardData.ConsumeDailyVideo();
                    ClaimRewardClick();
                    new IncentivizedVideoAnalyticsAction(Claimx2_VideoRewardToken).Send();
                });
            }
        }
    }

    //---

    public void ClaimRewardClick()
    {
        // The order matters: the 3D chest is cleared, the pop-up is closed, and only then does the
        // slot open the reveal window.
        BackToInventoryWindow();
        m_P303_RewardsWindowViewController.InputBack.Action();
        m_UI_InventoryChestSlot.FreeClaimButtonClick();
    }

    public void BackToInventoryWindow()
    {
        if (_windowViewController != null)
        {
            _windowViewController.ResetChest3DVisuals();
        }
    }

    protected override void OnDisable()
    {
        // Clearing the flag forces a new Initialize before the next claim.
        initialized = false;
        base.OnDisable();
    }
    //---

    protected override bool AutoTranslateOnEnable
    {
        get
        {
            return true;
        }
    }
    //---

    protected override void DoTranslateImpl()
    {
        lb_ClaimNowPopUp_Title.text = TranslationMgr.GetString("STR_FREE_ROAM_CLAIM_REWARDS");
        lb_ClaimNowPopUp_ButtonClaim.text = TranslationMgr.GetString("STR_FREE_ROAM_CLAIM");
        lb_ClaimNowPopUp_ButtonClaimDescription.text = TranslationMgr.GetString("STR_FREE_ROAM_OPEN_NOW");
        lb_ClaimNowPopUp_ButtonClaimX2.text = TranslationMgr.GetString("STR_FREE_ROAM_CLAIMX2");
        lb_ClaimNowPopUp_ButtonClaimX2Description.text = TranslationMgr.GetString("STR_FREE_ROAM_DOUBLE_REWARD");
    }
}
