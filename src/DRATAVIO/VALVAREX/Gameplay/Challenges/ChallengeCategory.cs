using System;

namespace DRATAVIO.VALVAREX.Gameplay.Challenges
{
    /// <summary>
    /// The kind of a challenge; "STR_" and its name is its translation key.
    /// </summary>
    [Serializable]
    public class ChallengeCategory
    {
        public string Name;
    }
}
