// Stand-in for UnityEngine.UI.ScrollRect (Unity is not available here).

namespace UnityEngine.UI
{
    /// <summary>
    /// A scroll view: its content transform (a child, filled when built as a prefab) and the scroll positions, only kept.
    /// </summary>
    public class ScrollRect : MonoBehaviour
    {
        [SerializeField]
        private RectTransform m_content;

        public RectTransform content
        {
            get { return m_content; }
            set { m_content = value; }
        }

        public float horizontalNormalizedPosition { get; set; }

        public float verticalNormalizedPosition { get; set; }
    }
}
