// Stand-in for UnityEngine.Input (Unity is not available here).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Touch input; there is no touch screen here, so there are never touches.
    /// </summary>
    public static class Input
    {
        public static int touchCount
        {
            get { return 0; }
        }

        public static Touch GetTouch(int _index)
        {
            throw new ArgumentException("Index out of bounds.");
        }
    }
}
