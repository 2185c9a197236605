// Stand-in for UnityEngine.UI.Image (Unity is not available here).

namespace UnityEngine.UI
{
    /// <summary>
    /// An image: sprite and fill amount are only kept.
    /// </summary>
    public class Image : MaskableGraphic
    {
        private Sprite m_sprite;
        private float m_fillAmount = 1f;

        public Sprite sprite
        {
            get { return m_sprite; }
            set { m_sprite = value; }
        }

        public float fillAmount
        {
            get { return m_fillAmount; }
            set { m_fillAmount = System.Math.Clamp(value, 0f, 1f); }
        }
    }
}
