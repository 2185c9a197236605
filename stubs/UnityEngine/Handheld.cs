// Stand-in for UnityEngine.Handheld (Unity is not available here).

namespace UnityEngine
{
    /// <summary>
    /// Device features; vibrating does nothing here.
    /// </summary>
    public static class Handheld
    {
        public static void Vibrate()
        {
        }
    }
}
