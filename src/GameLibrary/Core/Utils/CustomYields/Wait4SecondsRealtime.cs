using UnityEngine;

namespace GameLibrary.Core.Utils.CustomYields
{
    /// <summary>
    /// Waits the given seconds of real time, so a paused time scale does not stall it.
    /// </summary>
    public class Wait4SecondsRealtime : CustomYieldInstruction
    {
        private readonly float m_endTime;

        public Wait4SecondsRealtime( float _seconds )
        {
            m_endTime = Time.realtimeSinceStartup + _seconds;
        }

        public override bool keepWaiting { get { return Time.realtimeSinceStartup < m_endTime; } }
    }
}
