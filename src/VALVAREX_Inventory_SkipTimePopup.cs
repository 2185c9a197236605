/*
 * Initialize must run first. It keeps the unlocker and two controllers, asks the tweaks how many
 * seconds a video skips for the time left, fills the labels and places the 3D chest. The video
 * button calls SkipTimeWithVideoReward, which passes the unlocker, the skip and the token to the
 * static SkipTimeWithVideo. The completion callback then resets the chest visuals and closes the
 * pop-up through the P304 controller's back input. The static method needs no pop-up, so other
 * callers can skip time the same way.
 */
using System;
using DRATAVIO.VALVAREX.Analytics.Data;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.UI.Windows;
using DRATAVIO.VALVAREX.UI.Windows.Components.B001_Rewards;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Localization;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using GameLibrary.Gameplay.Tweaks.Addons;
using GameLibrary.OnLine.Time.Utils;
using TMPro;
using UnityEngine;

/// <summary>
/// Skip-time pop-up for an unlocking chest: a video takes the tweaks' skip time off its unlock.
/// </summary>
public class VALVAREX_Inventory_SkipTimePopup : LocalizableMonoBehaviour
{
    public Transform ChestPosition;

    [Header("Lb References")]
    public TMP_Text lb_SkipTimePopUp_Title;
    public TMP_Text lb_SkipTimePopUp_TimeLeft;
    public TMP_Text lb_SkipTimePopUp_ButtonVideo;

    /// <summary>
    /// This token is passed both to WatchVideo and to the analytics action sent after the reward.
    /// </summary>
    public string SkipTime_VideoRewardToken = "chest_skip_incentivized";

    private RewardUnlocker m_reward2Unlock;
    private M300_ChestRewardsInventoryController _windowViewController;
    private P304_RewardsWindowViewController m_P304_RewardsWindowViewController;
    /// <summary>
    /// A value of 0 means the whole remaining time: the button reads STR_FREE_ROAM_SKIP_ALL_TIME
    /// and SkipTimeWithVideo skips all that is left.
    /// </summary>
    private int m_skipSeconds;

    public void Initialize(RewardAddonUserData rewardData, RewardBackendAddon rewardAddon, int index, M300_ChestRewardsInventoryController WindowViewController, VALVAREX_Inventory_RewardChest _UI_InventoryChestSlot, RewardUnlocker _reward2Unlock, P304_RewardsWindowViewController P304_PopupController)
    {
        m_reward2Unlock = _reward2Unlock;
        _windowViewController = WindowViewController;
        m_P304_RewardsWindowViewController = P304_PopupController;

        VALVAREXTweaksData tweaks = (VALVAREXTweaksData)GameApp.Instance.GetAddon<TweaksBackendAddon>(TweaksBackendAddon.ADDON_TOKEN).Data;
        // The cast truncates to whole seconds, so 90.7 seconds left counts as 90.
        int remaining = (int)m_reward2Unlock.Time2Display.TotalSeconds;
        m_skipSeconds = tweaks.GetVideoAdsSkipSeconds(remaining);

        lb_SkipTimePopUp_TimeLeft.text = TimeUtils.GetDisplayTime(m_reward2Unlock.Time2Display);
        // For example, with m_skipSeconds 1800 the label is "-" followed by the display text for
        // 30 minutes.
        lb_SkipTimePopUp_ButtonVideo.text = m_skipSeconds == 0 ? TranslationMgr.GetString("STR_FREE_ROAM_SKIP_ALL_TIME")
            : "-" + TimeUtils.GetDisplayTime(TimeSpan.FromSeconds(m_skipSeconds));

        _windowViewController.PutChest3DVisualsInPlace(ChestPosition, m_reward2Unlock.Reward);
    }

    //---

    public void SkipTimeWithVideoReward()
    {
        SkipTimeWithVideo(m_reward2Unlock, m_skipSeconds, SkipTime_VideoRewardToken, () =>
        {
            _windowViewController.ResetChest3DVisuals();
            m_P304_RewardsWindowViewController.InputBack.Action();
        });
    }

    /// <summary>
    /// Takes _seconds (none: all that remains) off the unlock for a video, as the pop-up's button
    /// does, then runs _done.
    /// </summary>
    public static void SkipTimeWithVideo(RewardUnlocker _reward2Unlock, int _seconds, string _token, Action _done)
    {
        // The daily video allowance is used and the time skipped only inside the completion
        // callback, as for the doubled claim.
        if (_reward2Unlock.CanUseVideos)
        {
            // When CanUseVideos is false nothing happens and _done never runs, so the pop-up stays
            // open.
            _reward2Unlock.WatchVideo(false, _token, () =>
            {
                ((RewardAddonUserData)GameApp.Instance.UserMgr.GetCurrentUser.GetAddonData(RewardBackendAddon.ADDON_TOKEN)).ConsumeDailyVideo();
                // The remaining time is read when the video completes, not when the pop-up opened.
                // The time that passed during the video is therefore left out of the skip-all
                // case.
                _reward2Unlock.SkipTime(_seconds == 0 ? (int)_reward2Unlock.Time2Display.TotalSeconds : _seconds);
                GameApp.Instance.RequestSaveGame();
                new IncentivizedVideoAnalyticsAction(_token).Send();
                _done();
            });
        }
    }

    //---

    protected override bool AutoTranslateOnEnable
    {
        get
        {
            return true;
        }
    }

    protected override void DoTranslateImpl()
    {
        // Only the title is translated here. The other labels are set once, in Initialize.
        lb_SkipTimePopUp_Title.text = TranslationMgr.GetString("STR_FREE_ROAM_SKIP_ALL_TIME");
    }
}
