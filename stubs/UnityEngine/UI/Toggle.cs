// Stand-in for UnityEngine.UI.Toggle (Unity is not available here).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// A toggle: changing isOn raises onValueChanged; turned on, it turns off the others of its group.
    /// </summary>
    public class Toggle : Selectable
    {
        private bool m_isOn;
        [SerializeField]
        private ToggleGroup m_Group;

        /// <summary>A public field, as in Unity, so that prefab values wire it.</summary>
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return m_isOn; }
            set
            {
                if (m_isOn == value)
                {
                    return;
                }
                m_isOn = value;
                if (value && m_Group != null)
                {
                    m_Group.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(value);
            }
        }

        public ToggleGroup group
        {
            get { return m_Group; }
            set { m_Group = value; }
        }

        /// <summary>
        /// The event a toggle raises when isOn changes.
        /// </summary>
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }
    }
}
