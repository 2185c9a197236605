using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameLibrary.Core.Addons;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.SaveGame.Data;
using GameLibrary.Core.Utils.CustomYields;
using GameLibrary.Gameplay.Rewards.Addons.Config;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using GameLibrary.OnLine.Time.Addons;
using UnityEngine;

namespace GameLibrary.Gameplay.Rewards.Addons
{
    /// <summary>
    /// The rewards backend: its data is kept with the user under its token; every second it
    /// replaces the user's gacha boxes whose offer has expired and raises OnGachaExpiredEvent; a
    /// reward picked up goes into the first free inventory slot; one from the inventory unlocks
    /// in a free unlocker slot, OnStartUnlockEvent raised then and OnEndUnlockEvent once unlocked.
    /// </summary>
    [CreateAssetMenu( menuName = "Game Library/Gameplay/Reward Addon" )]
    public class RewardBackendAddon : Addon, IBackendAddon
    {
        public const string ADDON_TOKEN = "RewardBackendAddon";

        //-----------------------------------------------------------------------------

        public override string Token { get { return ADDON_TOKEN; } }

        //-----------------------------------------------------------------------------

        protected internal override void Initialize( GameApp _app )
        {
            base.Initialize(_app);
            _app.StartCoroutine(WatchGachaExpiry(_app));
            _app.StartCoroutine(WatchUnlocks(_app));
        }

        /// <summary>
        /// Moves the reward from its inventory slot into the first free unlocker slot, where it
        /// starts unlocking now, saves and raises OnStartUnlockEvent; with every unlocker slot
        /// busy nothing changes and it returns false.
        /// </summary>
        public bool Start2UnlockFromInventory( RewardItem _reward )
        {
            RewardAddonUserData data = (RewardAddonUserData)GameApp.Instance.UserMgr.GetCurrentUser.GetAddonData(ADDON_TOKEN);
            int unlockerSlot = Array.IndexOf(data.RewardUnlockerSlots, null);
            if (unlockerSlot < 0)
            {
                return false;
            }
            int inventorySlot = Array.FindIndex(data.RewardInventorySlots, r => r != null && r.Id == _reward.Id);
            data.RewardInventorySlots[inventorySlot] = null;
            data.RewardUnlockerSlots[unlockerSlot] = new RewardUnlocker
            {
                Reward = _reward,
                StartTime = GameApp.Instance.GetAddon<TimeManagerBackendAddon>(TimeManagerBackendAddon.ADDON_TOKEN).UtcNow,
                SourceInventorySlot = inventorySlot
            };
            GameApp.Instance.RequestSaveGame();
            ((RewardBackendAddonConfig)AddonConfig).OnStartUnlockEvent.Invoke();
            return true;
        }

        /// <summary>
        /// Puts the reward into the user's first free inventory slot, saves and raises
        /// OnPickUpEvent; with every slot taken nothing changes and it returns false.
        /// </summary>
        public bool PickUp( RewardItem _reward )
        {
            RewardAddonUserData data = (RewardAddonUserData)GameApp.Instance.UserMgr.GetCurrentUser.GetAddonData(ADDON_TOKEN);
            int slot = Array.IndexOf(data.RewardInventorySlots, null);
            if (slot < 0)
            {
                return false;
            }
            data.RewardInventorySlots[slot] = _reward;
            GameApp.Instance.RequestSaveGame();
            ((RewardBackendAddonConfig)AddonConfig).OnPickUpEvent.Invoke();
            return true;
        }

        //-----------------------------------------------------------------------------

        // Every second, raises OnEndUnlockEvent when a reward unlocking a second ago is unlocked.
        private IEnumerator WatchUnlocks( GameApp _app )
        {
            List<RewardUnlocker> unlocking = new List<RewardUnlocker>();
            while (true)
            {
                yield return new Wait4SecondsRealtime(1f);

                UserData user = _app.UserMgr.GetCurrentUser;
                RewardAddonUserData data = user == null ? null : user.GetAddonData(ADDON_TOKEN) as RewardAddonUserData;
                if (data == null)
                {
                    continue;
                }
                bool ended = unlocking.Exists(u => u.CanBeClaim);
                unlocking = data.RewardUnlockerSlots.Where(u => u != null && !u.CanBeClaim).ToList();
                if (ended)
                {
                    ((RewardBackendAddonConfig)AddonConfig).OnEndUnlockEvent.Invoke();
                }
            }
        }

        private IEnumerator WatchGachaExpiry( GameApp _app )
        {
            while (true)
            {
                yield return new Wait4SecondsRealtime(1f);

                UserData user = _app.UserMgr.GetCurrentUser;
                RewardAddonUserData data = user == null ? null : user.GetAddonData(ADDON_TOKEN) as RewardAddonUserData;
                if (data != null && data.RenewExpiredGachas())
                {
                    _app.RequestSaveGame();
                    ((RewardBackendAddonConfig)AddonConfig).OnGachaExpiredEvent.Invoke();
                }
            }
        }
    }
}
