// Stand-in for UnityEngine.Animator (Unity is not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A placeholder animator: keeps parameter values and a current state name. Where Prefabs/Animator.json gives a
    /// controller for the prefab it belongs to, it starts in that controller's state and a set trigger takes a transition
    /// from the current state at once (no animation time), consuming the trigger; a trigger no transition takes stays set.
    /// </summary>
    public class Animator : Behaviour
    {
        /// <summary>
        /// Stand-in only: the animator controller (in Unity an asset) of the prefab whose component type Prefab names: its
        /// start state and its transitions, each "State Trigger NextState".
        /// </summary>
        [Serializable]
        public class Controller
        {
            public string Prefab;
            public string DefaultState;
            public string[] Transitions;
        }

        /// <summary>Stand-in only: the controllers of the prefabs' animators.</summary>
        public List<Controller> Controllers = new List<Controller>();

        private readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
        private string m_stateName;

        /// <summary>Stand-in only: the state GetCurrentAnimatorStateInfo reports.</summary>
        public string CurrentStateName
        {
            get
            {
                Controller controller = OwnController();
                return m_stateName ?? (controller == null ? null : controller.DefaultState);
            }
            set { m_stateName = value; }
        }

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
            Controller controller = OwnController();
            for (int i = 0; controller != null && i < controller.Transitions.Length; i++)
            {
                string[] transition = controller.Transitions[i].Split(' ');
                if (transition[0] == CurrentStateName && GetBool(transition[1]))
                {
                    m_bools[transition[1]] = false;
                    m_stateName = transition[2];
                    // From the new state, another trigger still set may go on.
                    i = -1;
                }
            }
        }

        public bool IsInTransition(int _layerIndex)
        {
            return false;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int _layerIndex)
        {
            return new AnimatorStateInfo(CurrentStateName);
        }

        private Controller OwnController()
        {
            Type prefab = m_gameObject.m_prefabType;
            return (object)prefab == null ? null : Controllers.Find(controller => controller.Prefab == prefab.Name);
        }
    }
}
