using NativePlugins.iOS;

namespace GameLibrary.Platform.iOS.ReplayKit
{
    /// <summary>
    /// The native ReplayKit screen recorder: whether it is available, the recording, the clip it
    /// holds afterwards (previewed to share it, or discarded) and the message of the last call that
    /// failed.
    /// </summary>
    public static class Binding
    {
        public static bool IsAvailable { get { return ReplayKitPlugin.IsAvailable; } }

        public static bool IsRecording { get { return ReplayKitPlugin.IsRecording; } }

        public static bool HaveRecordingAvailable { get { return ReplayKitPlugin.HasRecording; } }

        public static string LastError { get { return ReplayKitPlugin.LastError; } }

        /// <summary>
        /// The native side's notice of the recorder's availability: once it is known, then on each
        /// change.
        /// </summary>
        public static event System.Action<bool> OnChangeAvailabilityEvent
        {
            add { ReplayKitPlugin.AvailabilityChanged += value; }
            remove { ReplayKitPlugin.AvailabilityChanged -= value; }
        }

        //-----------------------------------------------------------------------------

        public static void StartRecording(bool _useMicrophone)
        {
            ReplayKitPlugin.StartRecording(_useMicrophone);
        }

        public static void StopRecording()
        {
            ReplayKitPlugin.StopRecording();
        }

        public static void Preview()
        {
            ReplayKitPlugin.Preview();
        }

        public static void Discard()
        {
            ReplayKitPlugin.Discard();
        }
    }
}
