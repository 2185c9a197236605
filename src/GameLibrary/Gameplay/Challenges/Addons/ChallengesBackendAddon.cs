/*
 * Addon asset, registered under its token, that owns one ChallengesManager.
 */
using GameLibrary.Core.Addons;
using GameLibrary.Core.Addons.Interfaces;
using UnityEngine;

namespace GameLibrary.Gameplay.Challenges.Addons
{
    /// <summary>
    /// Serves the challenges manager.
    /// </summary>
    [CreateAssetMenu( menuName = "Game Library/Gameplay/Challenges Addon" )]
    public class ChallengesBackendAddon : Addon, IBackendAddon
    {
        public const string ADDON_TOKEN = "ChallengesBackendAddon";

        /// <summary>
        /// Made with the addon object and never replaced, so every caller shares this manager's
        /// current challenge.
        /// </summary>
        private readonly ChallengesManager m_challengesMgr = new ChallengesManager();

        //-----------------------------------------------------------------------------

        public override string Token { get { return ADDON_TOKEN; } }

        public ChallengesManager ChallengesMgr { get { return m_challengesMgr; } }
    }
}
