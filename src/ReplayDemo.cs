/*
 * Test screen for the ReplayKit binding, drawn with immediate-mode GUI. While Binding is available
 * it shows a start/stop button. It also shows labels for the availability notice and the last
 * errors, preview and discard buttons once a recording exists, and an object spun each frame.
 */
using GameLibrary.Platform.iOS.ReplayKit;
using UnityEngine;

public class ReplayDemo : MonoBehaviour 
{
    public Transform RotatingGO;
	
	private bool m_AvaibleNotified;
	private string m_lastError = string.Empty;
	
	public void OnChangeAvailabilityEventHandler(bool newState)
	{
		// Set on any availability change and never cleared, whatever newState is.
		m_AvaibleNotified = true;
	}

	void OnEnable()
	{
		Binding.OnChangeAvailabilityEvent += OnChangeAvailabilityEventHandler;
	}

	void OnDisable()
	{
		Binding.OnChangeAvailabilityEvent -= OnChangeAvailabilityEventHandler;
	}


	void OnGUI()
	{
		if (Binding.IsAvailable)
		{			
			bool IsInProgress = Binding.IsRecording;

			string labelText = IsInProgress ? "Stop Recording" : "Start Recording";
			
			if(GUI.Button(new Rect(10, 10, 500, 200), labelText))
			{
				try
				{
					// Flipping the local copy picks the call: if recording, the button stops; if
					// idle, it starts.
					IsInProgress = !IsInProgress;
					if (IsInProgress)
					{
						Binding.StartRecording (false);							
					}
					else
					{
						Binding.StopRecording();
					}
				} catch(System.Exception e){
					// Only the latest exception text is kept.
					m_lastError = e.ToString();
				}
			}
		}
			
		else
		{
			GUI.Label(new Rect(10, 10, 500, 200), "Not Available");
		}
		
		GUI.Label(new Rect(300, 10, 520, 50), "Notified: " + (m_AvaibleNotified?"Yes":"No"));
		GUI.Label(new Rect(10, 220, 500, 50), "Last error: " + Binding.LastError);
		GUI.Label(new Rect(10, 280, 500, 50), "Last exception: " + m_lastError);

		if(Binding.HaveRecordingAvailable)
		{
			if(GUI.Button(new Rect(10, 350, 500, 200), "Preview"))
			{
				Binding.Preview();
			}
			if(GUI.Button(new Rect(10, 560, 500, 200), "Discard"))
			{
				Binding.Discard();
			}
		}
		
		
	}

	void Update(){
		if(RotatingGO != null){
			// Scaling by 60 gives about one degree per axis per frame at 60 fps, which is 60
			// degrees per second at any frame rate.
			float val = Time.deltaTime*60;
			RotatingGO.Rotate(val,val,val);
		}
	}
}
