using System;
using GameLibrary.Core.App;
using GameLibrary.OnLine.Time.Addons;
using Newtonsoft.Json;

namespace GameLibrary.Gameplay.Rewards.Addons.Data
{
    /// <summary>
    /// A reward unlocking from StartTime, on the time addon's clock; it can be claimed once its
    /// unlock time has passed, doubled when ShouldGiveDoubleQuantity is set.
    /// </summary>
    [Serializable]
    public class RewardUnlocker
    {
        public RewardItem Reward;
        public DateTime StartTime;
        public bool ShouldGiveDoubleQuantity;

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

        [JsonIgnore]
        public bool CanBeClaim { get { return RealPendingTime == TimeSpan.Zero; } }

        //-----------------------------------------------------------------------------

        protected static DateTime Now
        {
            get { return GameApp.Instance.GetAddon<TimeManagerBackendAddon>(TimeManagerBackendAddon.ADDON_TOKEN).UtcNow; }
        }
    }
}
