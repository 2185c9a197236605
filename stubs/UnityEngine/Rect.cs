// Stand-in for UnityEngine.Rect (Unity is not available here).
using System;

namespace UnityEngine
{
    /// <summary>
    /// A rectangle value: position and size.
    /// </summary>
    [Serializable]
    public struct Rect
    {
        private float m_x;
        private float m_y;
        private float m_width;
        private float m_height;

        /// <summary>
        /// Unlike Unity's Rect, this stub keeps only position and size, with no edges, center or
        /// Contains.
        /// </summary>
        public Rect(float _x, float _y, float _width, float _height)
        {
            m_x = _x;
            m_y = _y;
            m_width = _width;
            m_height = _height;
        }

        public float x
        {
            get { return m_x; }
            set { m_x = value; }
        }

        public float y
        {
            get { return m_y; }
            set { m_y = value; }
        }

        public float width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        public float height
        {
            get { return m_height; }
            set { m_height = value; }
        }
    }
}
