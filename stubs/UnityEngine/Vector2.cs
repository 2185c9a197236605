// Stand-in for UnityEngine.Vector2 (Unity is not available here).
using System;

namespace UnityEngine
{
    /// <summary>
    /// A 2D vector value.
    /// </summary>
    [Serializable]
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float _x, float _y)
        {
            x = _x;
            y = _y;
        }
    }
}
