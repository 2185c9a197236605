// Stand-in for UnityEngine.UI.Graphic (Unity is not available here).

namespace UnityEngine.UI
{
    /// <summary>
    /// Base of the drawn UI elements: colour and material are only kept.
    /// </summary>
    public abstract class Graphic : MonoBehaviour
    {
        private Color m_color = Color.white;
        private Material m_material;

        public virtual Color color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        public virtual Material material
        {
            get { return m_material; }
            set { m_material = value; }
        }
    }
}
