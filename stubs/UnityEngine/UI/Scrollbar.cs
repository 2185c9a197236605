// Stand-in for UnityEngine.UI.Scrollbar (Unity is not available here).

namespace UnityEngine.UI
{
    /// <summary>
    /// A scrollbar: value clamped to [0, 1].
    /// </summary>
    public class Scrollbar : Selectable
    {
        private float m_value;

        public float value
        {
            get { return m_value; }
            set { m_value = value < 0f ? 0f : value > 1f ? 1f : value; }
        }
    }
}
