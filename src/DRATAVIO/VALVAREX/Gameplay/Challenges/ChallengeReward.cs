using System;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;

namespace DRATAVIO.VALVAREX.Gameplay.Challenges
{
    /// <summary>
    /// A reward of a checkpoint race, earned by finishing it within TimeLimit seconds.
    /// </summary>
    [Serializable]
    public class ChallengeReward
    {
        public float TimeLimit;
        public ItemType Type;
        public uint Quantity;
    }
}
