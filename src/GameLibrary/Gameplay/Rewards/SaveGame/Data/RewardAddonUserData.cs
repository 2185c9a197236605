using System;
using System.Collections.Generic;
using System.Linq;
using GameLibrary.Core.Addons;
using GameLibrary.Core.App;
using GameLibrary.Core.SaveGame.Data;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.Addons.Config;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.Addons.Utils;
using GameLibrary.Gameplay.Tweaks.Addons;
using GameLibrary.OnLine.Analytics.Addons.Interfaces;
using GameLibrary.OnLine.Time.Addons;
using Newtonsoft.Json;

namespace GameLibrary.Gameplay.Rewards.SaveGame.Data
{
    /// <summary>
    /// The user's rewards, saved with the user: the boxes waiting in the inventory slots (null for
    /// an empty slot), those unlocking, the rewards paid or unlocked and still to claim, and the
    /// gacha boxes on offer, the first one shown.
    /// </summary>
    [Serializable]
    public class RewardAddonUserData : AddonData
    {
        public RewardItem[] RewardInventorySlots = new RewardItem[0];
        public RewardUnlocker[] RewardUnlockerSlots = new RewardUnlocker[0];
        public List<RewardItem> Pending2ClaimRewards = new List<RewardItem>();
        public List<GachaUnlocker> Gachas = new List<GachaUnlocker>();
        public DateTime DailyVideosDay;
        public int DailyVideosWatched;

        //-----------------------------------------------------------------------------

        [JsonIgnore]
        public int PendingRewardCount { get { return RewardInventorySlots.Count(r => r != null); } }

        [JsonIgnore]
        public int ProcessingUnlockCount { get { return RewardUnlockerSlots.Count(u => u != null); } }

        [JsonIgnore]
        public int Pending2ClaimRewardCount { get { return Pending2ClaimRewards.Count; } }

        /// <summary>
        /// The gacha boxes on offer; with none yet, the spawner makes the first.
        /// </summary>
        [JsonIgnore]
        public IEnumerable<GachaUnlocker> GachaInventory
        {
            get
            {
                if (Gachas.Count == 0)
                {
                    Gachas.Add(Spawner.SpawnNextGacha(null));
                }
                return Gachas;
            }
        }

        /// <summary>
        /// True while the user has watched fewer rewarded videos today than the tweaks allow.
        /// </summary>
        [JsonIgnore]
        public bool CanUseDailyVideo
        {
            get { return (DailyVideosDay == Today ? DailyVideosWatched : 0) < GameApp.Instance.GetAddon<TweaksBackendAddon>(TweaksBackendAddon.ADDON_TOKEN).Data.DailyVideos; }
        }

        //-----------------------------------------------------------------------------

        public void ConsumeDailyVideo()
        {
            if (DailyVideosDay != Today)
            {
                DailyVideosDay = Today;
                DailyVideosWatched = 0;
            }
            DailyVideosWatched++;
            GameApp.Instance.RequestSaveGame();
        }

        public bool HasPending2ClaimReward( RewardItem _reward )
        {
            return Pending2ClaimRewards.Exists(r => r.Id == _reward.Id);
        }

        /// <summary>
        /// Adds the reward to those to claim and saves; a reward already there is added again only
        /// with _allowDuplicates.
        /// </summary>
        public void AddPending2ClaimReward( RewardItem _reward, bool _allowDuplicates )
        {
            if (_allowDuplicates || !HasPending2ClaimReward(_reward))
            {
                Pending2ClaimRewards.Add(_reward);
            }
            GameApp.Instance.RequestSaveGame();
        }

        /// <summary>
        /// Takes the reward (one entry of it) from those to claim and saves.
        /// </summary>
        public void RemovePending2ClaimReward( RewardItem _reward )
        {
            int index = Pending2ClaimRewards.FindIndex(r => r.Id == _reward.Id);
            if (index >= 0)
            {
                Pending2ClaimRewards.RemoveAt(index);
            }
            GameApp.Instance.RequestSaveGame();
        }

        /// <summary>
        /// Gives the rewards of a bought box to the wallet (doubled when the unlocker says so),
        /// offers the next box in its place, logs the claim and saves. A box not bought (not to
        /// claim) or not claimable yet changes nothing and returns false.
        /// </summary>
        public bool ClaimGachaFromUnlocker( GachaUnlocker _gacha )
        {
            if (!_gacha.CanBeClaim || !HasPending2ClaimReward(_gacha.Reward))
            {
                return false;
            }
            _gacha.Reward.GiveTo(Wallet, _gacha.ShouldGiveDoubleQuantity);
            Gachas[Gachas.IndexOf(_gacha)] = Spawner.SpawnNextGacha(_gacha);

            foreach (IAnalyticsAddon analytics in GameApp.Instance.GetAddons<IAnalyticsAddon>())
            {
                analytics.SendEvent("gacha_claimed", new Dictionary<string, object>
                {
                    { "gacha_id", _gacha.UserIdData },
                    { "double", _gacha.ShouldGiveDoubleQuantity }
                });
            }
            GameApp.Instance.RequestSaveGame();
            return true;
        }

        /// <summary>
        /// Gives an unlocked reward to the wallet (doubled when the unlocker says so), frees its
        /// unlocker slot and saves; while it is still unlocking, or once claimed (no longer in a
        /// slot), nothing changes and it returns false.
        /// </summary>
        public bool ClaimRewardFromUnlocker( RewardUnlocker _unlocker )
        {
            int slot = Array.IndexOf(RewardUnlockerSlots, _unlocker);
            if (!_unlocker.CanBeClaim || slot < 0)
            {
                return false;
            }
            _unlocker.Reward.GiveTo(Wallet, _unlocker.ShouldGiveDoubleQuantity);
            RewardUnlockerSlots[slot] = null;
            GameApp.Instance.RequestSaveGame();
            return true;
        }

        /// <summary>
        /// Offers the next box in place of each one whose offer has expired, unless bought; tells
        /// whether any was replaced.
        /// </summary>
        internal bool RenewExpiredGachas()
        {
            bool renewed = false;
            for (int i = 0; i < Gachas.Count; i++)
            {
                if (Gachas[i].HasExpired && !HasPending2ClaimReward(Gachas[i].Reward))
                {
                    Gachas[i] = Spawner.SpawnNextGacha(Gachas[i]);
                    renewed = true;
                }
            }
            return renewed;
        }

        //-----------------------------------------------------------------------------

        private static DateTime Today
        {
            get { return GameApp.Instance.GetAddon<TimeManagerBackendAddon>(TimeManagerBackendAddon.ADDON_TOKEN).UtcNow.Date; }
        }

        private static UserWallet Wallet
        {
            get { return GameApp.Instance.UserMgr.GetCurrentUser.Wallet; }
        }

        private static RewardSpawner Spawner
        {
            get { return ((RewardBackendAddonConfig)GameApp.Instance.GetAddon<RewardBackendAddon>(RewardBackendAddon.ADDON_TOKEN).AddonConfig).SpawnManager; }
        }
    }
}
