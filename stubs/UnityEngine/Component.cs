// Stand-in for UnityEngine.Component (Unity is not available here).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Something attached to a GameObject; forwards the component look-ups to it.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            // Every GameObject here carries a RectTransform, so this is one even for a non-UI
            // object, for which Unity gives a plain Transform.
            get { return m_gameObject.m_transform; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type _type)
        {
            return m_gameObject.GetComponent(_type);
        }

        public T[] GetComponents<T>()
        {
            return m_gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return m_gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }
}
