// Stand-in for UnityEngine.WaitForSecondsRealtime (Unity is not available here).
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Waits the given seconds of unscaled time, so it also runs out while Time.timeScale is 0.
    /// </summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private double m_waitUntilTime = -1;

        public WaitForSecondsRealtime(float _time)
        {
            waitTime = _time;
        }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (m_waitUntilTime < 0)
                {
                    m_waitUntilTime = Time.s_unscaledTime + waitTime;
                }
                bool wait = Time.s_unscaledTime + Engine.TimeEpsilon < m_waitUntilTime;
                if (!wait)
                {
                    m_waitUntilTime = -1;
                }
                return wait;
            }
        }

        public override void Reset()
        {
            m_waitUntilTime = -1;
        }
    }
}
