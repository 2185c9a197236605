using GameLibrary.Core.Addons;
using GameLibrary.Gameplay.Rewards.Addons.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace GameLibrary.Gameplay.Rewards.Addons.Config
{
    /// <summary>
    /// Settings and events of the rewards addon: the inventory slots a user has, the spawner that
    /// makes the rewards, and the events of a reward picked up, of an unlock started and ended,
    /// and of the gacha box on offer expired and replaced.
    /// </summary>
    [CreateAssetMenu( menuName = "Game Library/Gameplay/Reward Addon Config" )]
    public class RewardBackendAddonConfig : AddonConfig
    {
        public int AvailableQueueSlots;
        public RewardSpawner SpawnManager;

        public UnityEvent OnPickUpEvent = new UnityEvent();
        public UnityEvent OnStartUnlockEvent = new UnityEvent();
        public UnityEvent OnEndUnlockEvent = new UnityEvent();
        public UnityEvent OnGachaExpiredEvent = new UnityEvent();
    }
}
