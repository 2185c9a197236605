using System;
using System.Linq;
using GameLibrary.Core.App;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using GameLibrary.OnLine.Time.Addons;
using GameLibrary.Revenue.Ads.Addons.Interfaces;
using Newtonsoft.Json;

namespace GameLibrary.Gameplay.Rewards.Addons.Data
{
    /// <summary>
    /// A reward unlocking from StartTime, on the time addon's clock, taken from the inventory slot
    /// SourceInventorySlot; it can be claimed once its unlock time has passed (sooner by the time
    /// skipped), doubled when ShouldGiveDoubleQuantity is set (by a video watched for it).
    /// </summary>
    [Serializable]
    public class RewardUnlocker
    {
        public RewardItem Reward;
        public DateTime StartTime;
        public bool ShouldGiveDoubleQuantity;
        public int SourceInventorySlot;

        //-----------------------------------------------------------------------------

        [JsonIgnore]
        public TimeSpan RealPendingTime
        {
            get
            {
                TimeSpan pending = StartTime.AddSeconds(Reward.RequiredTime2UnlockInSeconds) - Now;
                return pending > TimeSpan.Zero ? pending : TimeSpan.Zero;
            }
        }

        /// <summary>
        /// The time left in whole seconds, rounded up, so it reads zero only once unlocked.
        /// </summary>
        [JsonIgnore]
        public TimeSpan Time2Display
        {
            get { return TimeSpan.FromSeconds(Math.Ceiling(RealPendingTime.TotalSeconds)); }
        }

        [JsonIgnore]
        public bool CanBeClaim { get { return RealPendingTime == TimeSpan.Zero; } }

        /// <summary>
        /// True while there is an ads addon to ask and the user has a daily video left; when the
        /// addon has no video ready, asking makes it say so.
        /// </summary>
        [JsonIgnore]
        public bool CanUseVideos
        {
            get
            {
                RewardAddonUserData data = (RewardAddonUserData)GameApp.Instance.UserMgr.GetCurrentUser.GetAddonData(RewardBackendAddon.ADDON_TOKEN);
                return VideoAddon != null && data.CanUseDailyVideo;
            }
        }

        //-----------------------------------------------------------------------------

        /// <summary>
        /// Takes _seconds off the time left.
        /// </summary>
        public void SkipTime( int _seconds )
        {
            StartTime = StartTime.AddSeconds(-_seconds);
        }

        /// <summary>
        /// Shows a rewarded video for this reward; once watched to its end the reward is doubled
        /// when asked and _onCompleted runs. False when no video could be shown.
        /// </summary>
        public bool WatchVideo( bool _doubleReward, string _placementToken, Action _onCompleted )
        {
            IRevenueAdsAddon ads = VideoAddon;
            return ads != null && ads.ShowIncentivizedVideo(_placementToken, () =>
            {
                ShouldGiveDoubleQuantity |= _doubleReward;
                _onCompleted();
            });
        }

        //-----------------------------------------------------------------------------

        private static IRevenueAdsAddon VideoAddon
        {
            get { return GameApp.Instance.GetAddons<IRevenueAdsAddon>().OrderBy(a => !a.CanShowVideo).FirstOrDefault(); }
        }

        protected static DateTime Now
        {
            get { return GameApp.Instance.GetAddon<TimeManagerBackendAddon>(TimeManagerBackendAddon.ADDON_TOKEN).UtcNow; }
        }
    }
}
