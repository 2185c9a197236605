// Stand-in for UnityEngine.Coroutine (Unity is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// A running coroutine: its enumerator stack (nested enumerators run inside it) and what it waits for.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_routine;
        internal readonly string m_methodName;
        internal bool m_done;
        private readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        private object m_wait;
        private double m_waitUntil;
        private int m_yieldFrame;

        internal Coroutine(MonoBehaviour _owner, IEnumerator _routine, string _methodName)
        {
            m_owner = _owner;
            m_routine = _routine;
            m_methodName = _methodName;
            m_stack.Push(_routine);
        }

        // Resumes the coroutine when what it waits for is over; true when it advanced.
        internal bool Step()
        {
            if (m_done || Time.s_frameCount <= m_yieldFrame)
            {
                return false;
            }
            bool over;
            try
            {
                over = IsWaitOver();
            }
            catch (Exception exception)
            {
                Debug.LogException(exception);
                Stop();
                return true;
            }
            if (!over)
            {
                return false;
            }
            Advance();
            return true;
        }

        // Runs the enumerators up to the next yield that waits.
        internal void Advance()
        {
            Engine.s_activity++;
            while (!m_done)
            {
                IEnumerator top = m_stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                    Stop();
                    return;
                }
                if (m_done)
                {
                    return;
                }
                if (!moved)
                {
                    m_stack.Pop();
                    if (m_stack.Count == 0)
                    {
                        Stop();
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator && !(current is CustomYieldInstruction))
                {
                    m_stack.Push((IEnumerator)current);
                    continue;
                }
                // A custom instruction is checked at once, as Unity runs it like a nested enumerator.
                if (current is CustomYieldInstruction && !KeepWaiting((CustomYieldInstruction)current))
                {
                    continue;
                }
                m_wait = current;
                m_yieldFrame = Time.s_frameCount;
                if (current is WaitForSeconds)
                {
                    m_waitUntil = Time.s_time + ((WaitForSeconds)current).m_seconds;
                }
                return;
            }
        }

        internal void Stop()
        {
            if (m_done)
            {
                return;
            }
            m_done = true;
            Engine.RemoveReference(m_owner.m_coroutines, this);
            Engine.RemoveReference(Engine.s_coroutines, this);
        }

        private bool KeepWaiting(CustomYieldInstruction _instruction)
        {
            try
            {
                return _instruction.keepWaiting;
            }
            catch (Exception exception)
            {
                Debug.LogException(exception);
                Stop();
                return false;
            }
        }

        private bool IsWaitOver()
        {
            if (m_wait is WaitForSeconds)
            {
                return Time.s_time + Engine.TimeEpsilon >= m_waitUntil;
            }
            if (m_wait is CustomYieldInstruction)
            {
                return !((CustomYieldInstruction)m_wait).keepWaiting;
            }
            if (m_wait is Coroutine)
            {
                return ((Coroutine)m_wait).m_done;
            }
            // Here any other yielded value, including a WaitForEndOfFrame or an AsyncOperation,
            // resumes the coroutine on the next frame. In Unity, WaitForEndOfFrame resumes at the
            // end of the same frame, and an AsyncOperation waits until the operation is done.
            return true;
        }
    }
}
