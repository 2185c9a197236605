// Stand-in for UnityEngine.Animator (Unity is not available here).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A blank placeholder animator: keeps parameter values and a settable current state name.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();

        /// <summary>Stand-in only: the state GetCurrentAnimatorStateInfo reports (Unity's would come from the controller).</summary>
        public string CurrentStateName { get; set; }

        public void SetBool(string _name, bool _value)
        {
            m_bools[_name] = _value;
        }

        public bool GetBool(string _name)
        {
            bool value;
            return m_bools.TryGetValue(_name, out value) && value;
        }

        public void SetTrigger(string _name)
        {
            m_bools[_name] = true;
        }

        public bool IsInTransition(int _layerIndex)
        {
            return false;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int _layerIndex)
        {
            return new AnimatorStateInfo(CurrentStateName);
        }
    }
}
