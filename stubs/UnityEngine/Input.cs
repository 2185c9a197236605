// Stand-in for UnityEngine.Input (Unity is not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Touch input: the fingers the player's "touch" command (or a test) puts on the screen. As in Unity, a touch that
    /// Began is Stationary from the next frame on, and one that Ended is gone after its frame.
    /// </summary>
    public static class Input
    {
        /// <summary>Stand-in only: the fingers on the screen.</summary>
        public static readonly List<Touch> Fingers = new List<Touch>();

        public static int touchCount
        {
            get { return Fingers.Count; }
        }

        public static Touch GetTouch(int _index)
        {
            if (_index < 0 || _index >= Fingers.Count)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            return Fingers[_index];
        }

        internal static void EndFrame()
        {
            Fingers.RemoveAll(touch => touch.phase == TouchPhase.Ended);
            for (int i = 0; i < Fingers.Count; i++)
            {
                Touch touch = Fingers[i];
                if (touch.phase == TouchPhase.Began)
                {
                    touch.phase = TouchPhase.Stationary;
                    Fingers[i] = touch;
                }
            }
        }
    }
}
