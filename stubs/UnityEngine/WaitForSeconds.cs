// Stand-in for UnityEngine.WaitForSeconds (Unity is not available here).

namespace UnityEngine
{
    /// <summary>
    /// Waits the given seconds of scaled time (Time.time); the wait starts at each yield, so one instance can be reused.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float _seconds)
        {
            m_seconds = _seconds;
        }
    }
}
