using GameLibrary.Core.Addons;
using GameLibrary.Core.Addons.Interfaces;
using UnityEngine;

namespace GameLibrary.OnLine.Time.Addons
{
    /// <summary>
    /// Pauses and resumes the game time, counting nested pauses, and tells whether the internet
    /// is reachable.
    /// </summary>
    [CreateAssetMenu( menuName = "Game Library/OnLine/Time Manager Addon" )]
    public class TimeManagerBackendAddon : Addon, IBackendAddon
    {
        public const string ADDON_TOKEN = "TimeManagerBackendAddon";

        private int m_pauseCount;

        //-----------------------------------------------------------------------------

        public override string Token { get { return ADDON_TOKEN; } }

        public bool IsPaused { get { return m_pauseCount > 0; } }

        public bool IsInternetReachable { get { return Application.internetReachability != NetworkReachability.NotReachable; } }

        //-----------------------------------------------------------------------------

        public void PauseGame()
        {
            m_pauseCount++;
            UnityEngine.Time.timeScale = 0f;
        }

        /// <summary>
        /// Ends one pause, or every pause when forced; the time runs again once none is left.
        /// </summary>
        public void ResumeGame( bool _force )
        {
            m_pauseCount = _force ? 0 : Mathf.Max(0, m_pauseCount - 1);
            if (m_pauseCount == 0)
            {
                UnityEngine.Time.timeScale = 1f;
            }
        }
    }
}
