// Stand-in for UnityEngine.UI.Button (Unity is not available here).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// A button; "click Name" in StandIn.Player invokes onClick as a tap would.
    /// </summary>
    public class Button : Selectable
    {
        private ButtonClickedEvent m_onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_onClick; }
            set { m_onClick = value; }
        }

        /// <summary>
        /// The event a button raises when clicked.
        /// </summary>
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }
    }
}
