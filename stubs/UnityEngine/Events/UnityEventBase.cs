// Stand-in for UnityEngine.Events.UnityEventBase (Unity is not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// The runtime listener list of an event; Invoke goes over a snapshot, so listeners may add or remove during it.
    /// </summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> m_calls = new List<Delegate>();

        public void RemoveAllListeners()
        {
            m_calls.Clear();
        }

        protected void AddCall(Delegate _call)
        {
            m_calls.Add(_call);
        }

        // Removes every listener equal to the delegate (same target and method).
        protected void RemoveCall(Delegate _call)
        {
            m_calls.RemoveAll(call => call.Equals(_call));
        }

        protected Delegate[] Snapshot()
        {
            return m_calls.ToArray();
        }
    }
}
