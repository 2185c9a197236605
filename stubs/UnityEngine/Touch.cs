// Stand-in for UnityEngine.Touch (Unity is not available here).

namespace UnityEngine
{
    /// <summary>
    /// One finger on the screen.
    /// </summary>
    public struct Touch
    {
        public TouchPhase phase { get; set; }

        // A finger, unless set otherwise.
        public TouchType type { get; set; }

        public float pressure { get; set; }

        public float maximumPossiblePressure { get; set; }
    }
}
