using System;
using System.Collections;
using GameLibrary.Core.Addons;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.Utils.CustomYields;
using GameLibrary.OnLine.Time.Addons.Config;
using UnityEngine;

namespace GameLibrary.OnLine.Time.Addons
{
    /// <summary>
    /// Pauses and resumes the game time, counting nested pauses, gives the current UTC time, and
    /// tells whether the internet is reachable, checking it every second to raise its config's
    /// events when that changes.
    /// </summary>
    [CreateAssetMenu( menuName = "Game Library/OnLine/Time Manager Addon" )]
    public class TimeManagerBackendAddon : Addon, IBackendAddon
    {
        public const string ADDON_TOKEN = "TimeManagerBackendAddon";

        private int m_pauseCount;
        private DateTime m_startTime;

        //-----------------------------------------------------------------------------

        public override string Token { get { return ADDON_TOKEN; } }

        public bool IsPaused { get { return m_pauseCount > 0; } }

        public bool IsInternetReachable { get { return Application.internetReachability != NetworkReachability.NotReachable; } }

        /// <summary>
        /// The current UTC time: the time at start plus the real time since, on the engine's clock.
        /// </summary>
        public DateTime UtcNow { get { return m_startTime.AddSeconds(UnityEngine.Time.realtimeSinceStartup); } }

        //-----------------------------------------------------------------------------

        protected internal override void Initialize( GameApp _app )
        {
            base.Initialize(_app);
            m_startTime = DateTime.UtcNow.AddSeconds(-UnityEngine.Time.realtimeSinceStartup);
            _app.StartCoroutine(WatchReachability());
        }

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

        //-----------------------------------------------------------------------------

        private IEnumerator WatchReachability()
        {
            bool reachable = IsInternetReachable;
            while (true)
            {
                yield return new Wait4SecondsRealtime(1f);

                if (IsInternetReachable != reachable)
                {
                    reachable = !reachable;
                    TimeManagerBackendAddonConfig config = (TimeManagerBackendAddonConfig)AddonConfig;
                    (reachable ? config.OnReachableOnlineTimeEvent : config.OnNoReachableOnlineTimeEvent).Invoke();
                }
            }
        }
    }
}
