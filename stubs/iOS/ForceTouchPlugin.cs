// Stand-in for the iOS force touch native plugin (the device's pressure-sensing screen is not available here).
using System;

namespace NativePlugins.iOS
{
    /// <summary>
    /// Whether the screen senses touch pressure: yes unless IOS_FORCE_TOUCH_SUPPORTED is 0 or false; a test may set it.
    /// The pressure of each touch comes with the touches (UnityEngine.Input).
    /// </summary>
    public static class ForceTouchPlugin
    {
        public static bool IsSupported { get; set; } = Setting();

        internal static void Reset()
        {
            IsSupported = Setting();
        }

        private static bool Setting()
        {
            string value = (Environment.GetEnvironmentVariable("IOS_FORCE_TOUCH_SUPPORTED") ?? "").Trim();
            return !(value == "0" || value.Equals("false", StringComparison.OrdinalIgnoreCase));
        }
    }
}
