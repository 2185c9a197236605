// Stand-in for UnityEngine.Behaviour (Unity is not available here).

namespace UnityEngine
{
    /// <summary>
    /// A component that can be enabled and disabled; a MonoBehaviour gets OnEnable/OnDisable for it.
    /// </summary>
    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                {
                    return;
                }
                m_enabled = value;
                MonoBehaviour behaviour = this as MonoBehaviour;
                if ((object)behaviour == null || m_destroyed)
                {
                    return;
                }
                if (value && m_gameObject.activeInHierarchy)
                {
                    behaviour.Activate();
                }
                else if (!value)
                {
                    behaviour.Deactivate();
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_enabled && m_gameObject.activeInHierarchy; }
        }
    }
}
