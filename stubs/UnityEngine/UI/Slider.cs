// Stand-in for UnityEngine.UI.Slider (Unity is not available here).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// A slider: value clamped to [minValue, maxValue] (rounded with wholeNumbers); a change raises onValueChanged.
    /// </summary>
    public class Slider : Selectable
    {
        private float m_minValue;
        private float m_maxValue = 1f;
        private bool m_wholeNumbers;
        private float m_value;
        // Serialized under Unity's name, so that prefab values wire it.
        [SerializeField]
        private SliderEvent m_OnValueChanged = new SliderEvent();

        public float minValue
        {
            get { return m_minValue; }
            set
            {
                m_minValue = value;
                Set(m_value);
            }
        }

        public float maxValue
        {
            get { return m_maxValue; }
            set
            {
                m_maxValue = value;
                Set(m_value);
            }
        }

        public bool wholeNumbers
        {
            get { return m_wholeNumbers; }
            set
            {
                m_wholeNumbers = value;
                Set(m_value);
            }
        }

        public virtual float value
        {
            get { return m_wholeNumbers ? (float)Math.Round(m_value) : m_value; }
            set { Set(value); }
        }

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        private void Set(float _input)
        {
            float clamped = Math.Clamp(_input, m_minValue, m_maxValue);
            if (m_wholeNumbers)
            {
                clamped = (float)Math.Round(clamped);
            }
            if (m_value == clamped)
            {
                return;
            }
            m_value = clamped;
            m_OnValueChanged.Invoke(clamped);
        }

        /// <summary>
        /// The event a slider raises when its value changes.
        /// </summary>
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }
    }
}
