/*
 * Shows ShareOnlyButton only while Binding reports both availability and a recorded video, and
 * previews that video when ShareVideo is called.
 */
using UnityEngine;

namespace GameLibrary.Platform.iOS.ReplayKit
{
	public class ShareOnlyController : MonoBehaviour 
	{
		public GameObject ShareOnlyButton;

		void LateUpdate ()
		{
			//---Disable Logic---
			ShareOnlyButton.SetActive (Binding.IsAvailable && Binding.HaveRecordingAvailable);
		}

		//region Public Methods

		public void ShareVideo() {
			if (Binding.HaveRecordingAvailable) {
				Binding.Preview ();
			}
		}

		//endregion
	}
}
