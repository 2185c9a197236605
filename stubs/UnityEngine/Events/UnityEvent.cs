// Stand-in for UnityEngine.Events.UnityEvent and UnityEvent<T0> (Unity is not available here).
using System;

namespace UnityEngine.Events
{
    /// <summary>
    /// A parameterless event with runtime listeners.
    /// </summary>
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction _call)
        {
            AddCall(_call);
        }

        public void RemoveListener(UnityAction _call)
        {
            RemoveCall(_call);
        }

        public void Invoke()
        {
            foreach (Delegate call in Snapshot())
            {
                ((UnityAction)call)();
            }
        }
    }

    /// <summary>
    /// A one-argument event with runtime listeners.
    /// </summary>
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> _call)
        {
            AddCall(_call);
        }

        public void RemoveListener(UnityAction<T0> _call)
        {
            RemoveCall(_call);
        }

        public void Invoke(T0 _arg0)
        {
            foreach (Delegate call in Snapshot())
            {
                ((UnityAction<T0>)call)(_arg0);
            }
        }
    }
}
