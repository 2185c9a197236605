// Stand-in for UnityEngine.MonoBehaviour (Unity is not available here).
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// A script component: lifecycle messages found by name, coroutines and Invoke, run by the player.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_onEnableCalled;
        internal bool m_started;
        internal bool m_startQueued;
        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator _routine)
        {
            return StartCoroutine(_routine, null);
        }

        public Coroutine StartCoroutine(string _methodName)
        {
            MethodInfo method = Engine.FindMethod(GetType(), _methodName);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + _methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine((IEnumerator)method.Invoke(this, null), _methodName);
        }

        public void StopCoroutine(string _methodName)
        {
            foreach (Coroutine coroutine in m_coroutines.ToArray())
            {
                if (coroutine.m_methodName == _methodName)
                {
                    coroutine.Stop();
                }
            }
        }

        public void StopCoroutine(IEnumerator _routine)
        {
            foreach (Coroutine coroutine in m_coroutines.ToArray())
            {
                if (ReferenceEquals(coroutine.m_routine, _routine))
                {
                    coroutine.Stop();
                }
            }
        }

        public void StopCoroutine(Coroutine _routine)
        {
            if (_routine != null && ReferenceEquals(_routine.m_owner, this))
            {
                _routine.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in m_coroutines.ToArray())
            {
                coroutine.Stop();
            }
        }

        public void Invoke(string _methodName, float _time)
        {
            Engine.QueueInvoke(this, _methodName, _time);
        }

        public void CancelInvoke()
        {
            Engine.CancelInvokes(this);
        }

        //-----------------------------------------------------------------------------

        private Coroutine StartCoroutine(IEnumerator _routine, string _methodName)
        {
            if (_routine == null)
            {
                throw new System.NullReferenceException("routine is null");
            }
            if (!m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, _routine, _methodName);
            m_coroutines.Add(coroutine);
            Engine.s_coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        // Awake the first time, then OnEnable when enabled and active; queues Start.
        internal void Activate()
        {
            if (!m_awoken)
            {
                m_awoken = true;
                Engine.SendMessage(this, "Awake");
            }
            if (m_enabled && !m_onEnableCalled && !m_destroyed && !m_destroying && m_gameObject.activeInHierarchy)
            {
                m_onEnableCalled = true;
                if (!m_started && !m_startQueued)
                {
                    m_startQueued = true;
                    Engine.s_pendingStarts.Add(this);
                }
                Engine.SendMessage(this, "OnEnable");
            }
        }

        internal void Deactivate()
        {
            if (m_onEnableCalled)
            {
                m_onEnableCalled = false;
                Engine.SendMessage(this, "OnDisable");
            }
        }
    }
}
