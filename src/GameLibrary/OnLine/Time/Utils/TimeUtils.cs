using System;

namespace GameLibrary.OnLine.Time.Utils
{
    /// <summary>
    /// Formats of a remaining time for the screen.
    /// </summary>
    public static class TimeUtils
    {
        /// <summary>
        /// "hh:mm:ss" (hours past a day included), or "mm:ss" under an hour when _short; whole seconds, never negative.
        /// </summary>
        public static string GetDisplayTime( TimeSpan _time, bool _short = true )
        {
            int seconds = Math.Max(0, (int)_time.TotalSeconds);
            if (_short && seconds < 3600)
            {
                return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
            }
            return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        }
    }
}
