/*
 * Registers under its token and hands out the tweaks asset set on it. Data returns that same
 * asset, and the daily rewarded-video limit is read from it.
 */
using GameLibrary.Core.Addons;
using GameLibrary.Core.Addons.Interfaces;
using UnityEngine;

namespace GameLibrary.Gameplay.Tweaks.Addons
{
    /// <summary>
    /// Serves the game's tweaks asset.
    /// </summary>
    [CreateAssetMenu( menuName = "Game Library/Gameplay/Tweaks Addon" )]
    public class TweaksBackendAddon : Addon, IBackendAddon
    {
        /// <summary>
        /// The key that other code uses to look up this addon.
        /// </summary>
        public const string ADDON_TOKEN = "TweaksBackendAddon";

        public TweaksData Tweaks;

        //-----------------------------------------------------------------------------

        public override string Token { get { return ADDON_TOKEN; } }

        public TweaksData Data { get { return Tweaks; } }
    }
}
