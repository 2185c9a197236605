using System.Collections.Generic;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using GameLibrary.Gameplay.Challenges;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Challenges
{
    /// <summary>
    /// A race through checkpoints: its category, the car class it suits, its record, and its
    /// rewards, every one a finish earns given (a finish within the shortest time limit earns
    /// them all).
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/Gameplay/Checkpoint Challenge")]
    public class VALVAREX_CheckpointChallenge : Challenge
    {
        public ChallengeCategory ChallengeCategory;
        public CarClassType RecommendedCarType;
        public VALVAREXCheckpointChallengeData VALVAREXCheckpointChallengeData;
        public List<ChallengeReward> Rewards;

        //-----------------------------------------------------------------------------

        public VALVAREX_RewardSummary BestPossibleRewardQuantitySummary()
        {
            VALVAREX_RewardSummary summary = new VALVAREX_RewardSummary();
            foreach (ChallengeReward reward in Rewards)
            {
                uint quantity;
                summary.RewardsQuantity.TryGetValue(reward.Type, out quantity);
                summary.RewardsQuantity[reward.Type] = quantity + reward.Quantity;
            }
            return summary;
        }
    }
}
