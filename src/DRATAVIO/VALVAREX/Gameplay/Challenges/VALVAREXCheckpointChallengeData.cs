using System;

namespace DRATAVIO.VALVAREX.Gameplay.Challenges
{
    /// <summary>
    /// The record of a checkpoint race: its best time, in seconds.
    /// </summary>
    [Serializable]
    public class VALVAREXCheckpointChallengeData
    {
        public float BestTime;
    }
}
