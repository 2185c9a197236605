using GameLibrary.Gameplay.Rewards.Addons.Data;
using UnityEngine;

namespace GameLibrary.Gameplay.Rewards.Addons.Utils
{
    /// <summary>
    /// Makes the rewards; the game derives it to fill its gacha boxes from its tweaks.
    /// </summary>
    public abstract class RewardSpawner : ScriptableObject
    {
        /// <summary>
        /// The box offered after _previous (the first one when null), its rewards drawn, on offer
        /// from now until its expiry.
        /// </summary>
        public abstract GachaUnlocker SpawnNextGacha( GachaUnlocker _previous );
    }
}
