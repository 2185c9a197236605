/*
 * Drives a ReplayKit recording widget through Animator states named ShareIsHide, ShowRecording and
 * ShareIsShown. Each LateUpdate it shows its children only while Binding reports available, and it
 * fires triggers so the animation follows Binding's recording and recorded-video state.
 * ToggleRecording and ShareVideo are the button entry points. Nothing happens while layer 0 is
 * mid-transition.
 */
using UnityEngine;

namespace GameLibrary.Platform.iOS.ReplayKit
{
	[RequireComponent(typeof(Animator))]
	public class FullController : MonoBehaviour 
	{
		public bool UseMicrophone = false;
		
		Animator m_animator;

		bool IsInTransition { get { return m_animator.IsInTransition (0); } }

		void Awake ()
		{
			m_animator = GetComponent<Animator> ();
			if (m_animator == null) {
				Debug.LogErrorFormat ("Animator component not found");
			}
		}

		void LateUpdate ()
		{
			//---Disable Logic---
			if (IsInTransition) {
				// States are compared only outside transitions, when GetCurrentAnimatorStateInfo
				// names a settled state.
				return;
			}

			foreach (Transform child in transform) {
				child.gameObject.SetActive (Binding.IsAvailable);
			}

			//---Recording State logic---

			if (IsState ("ShareIsHide") && Binding.IsRecording) {
				// just to ensure we start recording
				StartRecodingAnimation ();
			}

			if (IsState ("ShowRecording") || IsState ("ShareIsHide")) {
				if (Binding.HaveRecordingAvailable) {
					ShowHaveRecording ();
				}
			}

			if (IsState ("ShareIsShown") && !Binding.HaveRecordingAvailable) {
				HideHaveRecording ();
			}
		}

		//region Public Methods

		public void ToggleRecording() {
			// While a finished recording is waiting, the toggle does nothing until that recording
			// is gone.
			if (IsInTransition || Binding.HaveRecordingAvailable) {
				return;
			}
			if (Binding.IsRecording) {
				Binding.StopRecording ();

				if (IsState ("ShowRecording")) {
					// HaveRecordingAvailable is read after StopRecording, and it chooses between
					// the StopRecordingWithShare and StopRecording triggers.
					StopRecordingAnimation (Binding.HaveRecordingAvailable);
				}
			} else {
				Binding.StartRecording (UseMicrophone);

				if (IsState ("ShowRecording")) {
					StartRecodingAnimation ();
				}
			}
		}

		public void ShareVideo() {
			if (IsInTransition) {
				return;
			}

			if (Binding.HaveRecordingAvailable) {
				Binding.Preview ();
			}
		}

		//endregion

		//region Animations

		void StartRecodingAnimation() {
			if (IsState ("ShareIsHide")) {
				m_animator.SetTrigger ("StartRecording");
			}
		}

		void StopRecordingAnimation(bool withShare) {
			m_animator.SetTrigger (withShare ? "StopRecordingWithShare" : "StopRecording");
		}

		void ShowHaveRecording() {
			if (IsState ("ShareIsHide")) {
				m_animator.SetTrigger ("StartShare");
			} else if (IsState ("ShowRecording")) {
				m_animator.SetTrigger ("StopRecordingWithShare");
			}
		}

		void HideHaveRecording() {
			if (IsState ("ShareIsShown")) {
				m_animator.SetTrigger ("StopShare");
			}
		}

		bool IsState(string stateName) {
			// Checks only the current state of layer 0.
			return m_animator.GetCurrentAnimatorStateInfo(0).IsName(stateName);
		}

		//endregion
	}
}
