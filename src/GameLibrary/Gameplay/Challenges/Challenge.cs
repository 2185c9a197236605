using UnityEngine;

namespace GameLibrary.Gameplay.Challenges
{
    /// <summary>
    /// A challenge the player can start while driving; the game derives its kinds.
    /// </summary>
    public abstract class Challenge : ScriptableObject
    {
    }
}
