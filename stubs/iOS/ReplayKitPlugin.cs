// Stand-in for the iOS ReplayKit native plugin (the device's screen recorder is not available here).
using System;
using UnityEngine;

namespace NativePlugins.iOS
{
    /// <summary>
    /// The screen recorder: records (with the microphone when asked), then holds the clip until it is discarded; previewing
    /// shows the clip to share it. A call that is not valid now changes nothing and leaves its message in LastError. It is
    /// available unless IOS_REPLAYKIT_AVAILABLE is 0 or false; a test may set it. What the device would show is logged.
    /// </summary>
    public static class ReplayKitPlugin
    {
        private static bool s_available = Setting();
        private static Action<bool> s_availabilityChanged;

        public static bool IsAvailable
        {
            get { return s_available; }
            set
            {
                if (s_available != value)
                {
                    s_available = value;
                    s_availabilityChanged?.Invoke(value);
                }
            }
        }

        /// <summary>
        /// The recorder's availability notice: a new listener gets it at once (the availability is known), then on each change.
        /// </summary>
        public static event Action<bool> AvailabilityChanged
        {
            add
            {
                s_availabilityChanged += value;
                value(s_available);
            }
            remove { s_availabilityChanged -= value; }
        }

        public static bool IsRecording { get; private set; }

        public static bool HasRecording { get; private set; }

        public static bool IsMicrophoneEnabled { get; private set; }

        public static int Previews { get; private set; }

        public static string LastError { get; private set; } = "";

        public static void StartRecording(bool _useMicrophone)
        {
            if (Check(IsRecording ? "Already recording" : HasRecording ? "A recording is held: preview or discard it first" : null))
            {
                IsRecording = true;
                IsMicrophoneEnabled = _useMicrophone;
                Debug.Log("ReplayKit: recording the screen" + (_useMicrophone ? " and the microphone" : ""));
            }
        }

        public static void StopRecording()
        {
            if (Check(IsRecording ? null : "Not recording"))
            {
                IsRecording = false;
                HasRecording = true;
                Debug.Log("ReplayKit: recording stopped, the clip is held");
            }
        }

        public static void Preview()
        {
            if (Check(HasRecording ? null : "No recording available"))
            {
                Previews++;
                Debug.Log("ReplayKit: previewing the clip to share it");
            }
        }

        public static void Discard()
        {
            if (Check(HasRecording ? null : "No recording available"))
            {
                HasRecording = false;
                Debug.Log("ReplayKit: the clip is discarded");
            }
        }

        internal static void Reset()
        {
            s_availabilityChanged = null;
            IsAvailable = Setting();
            IsRecording = false;
            HasRecording = false;
            IsMicrophoneEnabled = false;
            Previews = 0;
            LastError = "";
        }

        // True when the call can go on: the recorder is available and _error is null; otherwise LastError keeps the error.
        private static bool Check(string _error)
        {
            string error = IsAvailable ? _error : "ReplayKit is not available";
            if (error != null)
            {
                LastError = error;
                Debug.Log("ReplayKit: " + error);
            }
            return error == null;
        }

        private static bool Setting()
        {
            string value = (Environment.GetEnvironmentVariable("IOS_REPLAYKIT_AVAILABLE") ?? "").Trim();
            return !(value == "0" || value.Equals("false", StringComparison.OrdinalIgnoreCase));
        }
    }
}
