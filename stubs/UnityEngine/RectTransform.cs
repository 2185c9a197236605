// Stand-in for UnityEngine.RectTransform (Unity is not available here).

namespace UnityEngine
{
    /// <summary>
    /// The transform every GameObject gets here, so UI code finds a RectTransform; its rect stays empty.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        internal RectTransform()
        {
        }

        public Rect rect
        {
            get { return new Rect(0f, 0f, 0f, 0f); }
        }
    }
}
