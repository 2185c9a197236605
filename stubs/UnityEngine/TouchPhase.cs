// Stand-in for UnityEngine.TouchPhase (Unity is not available here).

namespace UnityEngine
{
    /// <summary>
    /// The phase of a touch.
    /// </summary>
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }
}
