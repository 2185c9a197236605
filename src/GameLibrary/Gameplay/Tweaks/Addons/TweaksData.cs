using UnityEngine;

namespace GameLibrary.Gameplay.Tweaks.Addons
{
    /// <summary>
    /// The game's balance values, an asset the tweaks addon serves; the game derives its own.
    /// </summary>
    public abstract class TweaksData : ScriptableObject
    {
    }
}
