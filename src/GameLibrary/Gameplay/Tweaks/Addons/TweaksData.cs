using UnityEngine;

namespace GameLibrary.Gameplay.Tweaks.Addons
{
    /// <summary>
    /// The game's balance values, an asset the tweaks addon serves; the game derives its own.
    /// The framework's own: the rewarded videos a user may watch a day.
    /// </summary>
    public abstract class TweaksData : ScriptableObject
    {
        public int DailyVideos;
    }
}
