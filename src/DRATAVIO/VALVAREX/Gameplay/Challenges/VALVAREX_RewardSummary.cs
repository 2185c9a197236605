using System.Collections.Generic;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;

namespace DRATAVIO.VALVAREX.Gameplay.Challenges
{
    /// <summary>
    /// The quantity of each kind of reward a challenge gives.
    /// </summary>
    public class VALVAREX_RewardSummary
    {
        public readonly Dictionary<ItemType, uint> RewardsQuantity = new Dictionary<ItemType, uint>();
    }
}
