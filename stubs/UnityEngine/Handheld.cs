// Stand-in for UnityEngine.Handheld (Unity is not available here).

namespace UnityEngine
{
    /// <summary>
    /// Device features; there is no motor here, so vibrating is counted and logged.
    /// </summary>
    public static class Handheld
    {
        /// <summary>Stand-in only: how many times the device vibrated.</summary>
        public static int Vibrations { get; internal set; }

        public static void Vibrate()
        {
            Vibrations++;
            Debug.Log("Handheld: the device vibrates");
        }
    }
}
