// Stand-in for UnityEngine.UI.Selectable (Unity is not available here).

namespace UnityEngine.UI
{
    /// <summary>
    /// Base of the interactive UI controls.
    /// </summary>
    public class Selectable : MonoBehaviour
    {
        private bool m_interactable = true;

        public bool interactable
        {
            get { return m_interactable; }
            set { m_interactable = value; }
        }
    }
}
