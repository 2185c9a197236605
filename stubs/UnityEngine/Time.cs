// Stand-in for UnityEngine.Time (Unity is not available here).

namespace UnityEngine
{
    /// <summary>
    /// A simulated clock that only the player (StandIn.Player) advances; timeScale scales the scaled values.
    /// </summary>
    public static class Time
    {
        internal static double s_time;
        internal static double s_unscaledTime;
        internal static float s_deltaTime;
        internal static float s_unscaledDeltaTime;
        internal static float s_timeScale = 1f;
        internal static int s_frameCount;

        public static float time
        {
            get { return (float)s_time; }
        }

        public static float deltaTime
        {
            get { return s_deltaTime; }
        }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value; }
        }

        public static float unscaledTime
        {
            get { return (float)s_unscaledTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return s_unscaledDeltaTime; }
        }

        /// <summary>
        /// Here this is simply the simulated unscaled time, unlike Unity's real clock, which also
        /// moves on within a frame.
        /// </summary>
        public static float realtimeSinceStartup
        {
            get { return (float)s_unscaledTime; }
        }

        internal static void Advance(float _dt)
        {
            s_frameCount++;
            s_unscaledDeltaTime = _dt;
            // This is not capped at maximumDeltaTime as it is in Unity.
            s_deltaTime = _dt * s_timeScale;
            s_unscaledTime += _dt;
            s_time += (double)_dt * s_timeScale;
        }

        internal static void Reset()
        {
            s_time = 0;
            s_unscaledTime = 0;
            s_deltaTime = 0f;
            s_unscaledDeltaTime = 0f;
            s_timeScale = 1f;
            s_frameCount = 0;
        }
    }
}
