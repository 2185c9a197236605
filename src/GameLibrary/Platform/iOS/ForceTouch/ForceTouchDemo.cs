/*
 * Force-touch demo. UpdateValue stores the latest pressure ratio, duration and stability. Each
 * frame, Update writes these into InfoText along with the first touch's phase, type and maximum
 * pressure, or writes Not supported when ForceTouch reports pressure disabled.
 */
using GameLibrary.Core.UI.Windows.Database;
using UnityEngine;
using UnityEngine.UI;

namespace GameLibrary.Platform.iOS.ForceTouch
{
	[RequireComponent(typeof(ForceTouch))]
	public class ForceTouchDemo : MonoBehaviour 
	{
		public Window PeekWindow;
		public Text InfoText;
		
		private ForceTouch m_forceTouchProxy;
		
		private float m_pressureRatio;
		private float m_pressureDuration;
		private bool m_isStable;
		
		private void Awake()
		{
			m_forceTouchProxy = GetComponent<ForceTouch>();
		}

		public void ShowWindow()
		{
			PeekWindow.RequestShow();
		}

		public void Vibrate()
		{
			Handheld.Vibrate();
		}
		
		public void UpdateValue(float _val, float _delta, bool _stable)
		{
			m_pressureRatio = _val;
			m_pressureDuration = _delta;
			m_isStable = _stable;
		}

		private void Update()
		{
			if (m_forceTouchProxy.IsTouchPressureEnabled)
			{
				// With no touch the text keeps its last value.
				if (Input.touchCount > 0)
				{
					Touch touch = Input.GetTouch(0);
					// The placeholders are out of order. A ratio of 0.5 shows 50%, then stable or
					// moving, then the maximum pressure in brackets and the duration in
					// parentheses. Phase and type go on the second line.
					InfoText.text = string.Format(" {0}% {1} [{4}] ({5})\n{2} {3}",
						m_pressureRatio * 100,
						m_isStable ? "stable" : "moving",
						System.Enum.GetName(typeof(TouchPhase), touch.phase),
						System.Enum.GetName(typeof(TouchType), touch.type),
						touch.maximumPossiblePressure,
						m_pressureDuration
					);
				}				
			}
			else
			{
				InfoText.text = "Not supported";
			}
		}
	}
}
