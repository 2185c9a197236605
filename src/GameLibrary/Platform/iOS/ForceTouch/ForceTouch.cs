using NativePlugins.iOS;
using UnityEngine;

namespace GameLibrary.Platform.iOS.ForceTouch
{
    /// <summary>
    /// Reads the pressure of the first touch where the device senses it and passes each reading to
    /// the demo beside it: the share of the maximum pressure, the seconds since the touch began and
    /// whether the pressure holds steady.
    /// </summary>
    public class ForceTouch : MonoBehaviour
    {
        // A reading within this share of the previous one counts as stable.
        private const float StableChange = 0.05f;

        private ForceTouchDemo m_demo;
        private float m_touchStart;
        private float m_lastRatio;

        //-----------------------------------------------------------------------------

        public bool IsTouchPressureEnabled { get { return ForceTouchPlugin.IsSupported; } }

        //-----------------------------------------------------------------------------

        private void Awake()
        {
            m_demo = GetComponent<ForceTouchDemo>();
        }

        private void Update()
        {
            if (!IsTouchPressureEnabled || Input.touchCount == 0)
            {
                return;
            }
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                m_touchStart = Time.time;
                m_lastRatio = 0f;
            }
            float ratio = touch.pressure / touch.maximumPossiblePressure;
            m_demo.UpdateValue(ratio, Time.time - m_touchStart, System.Math.Abs(ratio - m_lastRatio) < StableChange);
            m_lastRatio = ratio;
        }
    }
}
