// Stand-in for UnityEngine.GameObject (Unity is not available here).
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// A node of the scene hierarchy: active state, components, and a RectTransform.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal readonly RectTransform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_held;
        internal bool m_template;
        internal bool m_dontDestroyOnLoad;
        internal Type m_prefabType;
        internal Newtonsoft.Json.Linq.JObject m_prefabValues;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string _name)
        {
            m_name = _name;
            m_transform = new RectTransform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
        }

        public GameObject(string _name, params Type[] _components) : this(_name)
        {
            foreach (Type type in _components)
            {
                AddComponent(type);
            }
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (GameObject node = this; (object)node != null; node = node.ParentObject)
                {
                    // Unity checks only the activeSelf chain. Here an object that is held, a
                    // template or destroyed, or that has such an ancestor, also counts as
                    // inactive.
                    if (!node.m_activeSelf || node.m_held || node.m_template || node.m_destroyed)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool _value)
        {
            // A destroyed object ignores SetActive here, while in Unity calling it on a destroyed
            // GameObject throws a MissingReferenceException.
            if (m_destroyed || m_activeSelf == _value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            m_activeSelf = _value;
            bool isActive = activeInHierarchy;
            if (!wasActive && isActive)
            {
                ActivateHierarchy();
            }
            else if (wasActive && !isActive)
            {
                DeactivateHierarchy();
            }
        }

        //-----------------------------------------------------------------------------

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type _componentType)
        {
            foreach (RequireComponent require in _componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in new Type[] { require.m_Type0, require.m_Type1 })
                {
                    if (required != null && (object)GetComponent(required) == null)
                    {
                        AddComponent(required);
                    }
                }
            }
            Component component = (Component)Activator.CreateInstance(_componentType, true);
            component.m_gameObject = this;
            m_components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if ((object)behaviour != null && activeInHierarchy)
            {
                behaviour.Activate();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type _type)
        {
            foreach (Component component in m_components)
            {
                if (_type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            foreach (Component component in m_components)
            {
                if (component is T)
                {
                    result.Add((T)(object)component);
                }
            }
            return result.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> result = new List<T>();
            if (includeInactive || IsActiveInTree)
            {
                CollectInChildren(result, includeInactive);
            }
            return result.ToArray();
        }

        //-----------------------------------------------------------------------------

        internal GameObject ParentObject
        {
            get { return (object)m_transform.m_parent == null ? null : m_transform.m_parent.m_gameObject; }
        }

        internal GameObject Root
        {
            get
            {
                GameObject node = this;
                while ((object)node.ParentObject != null)
                {
                    node = node.ParentObject;
                }
                return node;
            }
        }

        // Active by the activeSelf chain alone (prefab templates count as active here, as prefab assets do).
        internal bool IsActiveInTree
        {
            get
            {
                for (GameObject node = this; (object)node != null; node = node.ParentObject)
                {
                    if (!node.m_activeSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        private void CollectInChildren<T>(List<T> _result, bool _includeInactive)
        {
            foreach (Component component in m_components)
            {
                if (component is T)
                {
                    _result.Add((T)(object)component);
                }
            }
            foreach (Transform child in m_transform.m_children)
            {
                if (_includeInactive || child.m_gameObject.m_activeSelf)
                {
                    child.m_gameObject.CollectInChildren(_result, _includeInactive);
                }
            }
        }

        // Runs Awake (first time) and OnEnable over a hierarchy that just became active.
        internal void ActivateHierarchy()
        {
            foreach (Component component in m_components.ToArray())
            {
                if (!activeInHierarchy)
                {
                    return;
                }
                MonoBehaviour behaviour = component as MonoBehaviour;
                if ((object)behaviour != null && !behaviour.m_destroyed)
                {
                    behaviour.Activate();
                }
            }
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                if (child.m_gameObject.activeInHierarchy && ReferenceEquals(child.m_parent, m_transform))
                {
                    child.m_gameObject.ActivateHierarchy();
                }
            }
        }

        // Runs OnDisable and stops the coroutines over a hierarchy that just became inactive.
        internal void DeactivateHierarchy()
        {
            foreach (Component component in m_components.ToArray())
            {
                if (activeInHierarchy)
                {
                    return;
                }
                MonoBehaviour behaviour = component as MonoBehaviour;
                if ((object)behaviour != null && !behaviour.m_destroyed)
                {
                    behaviour.Deactivate();
                    behaviour.StopAllCoroutines();
                }
            }
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                if (child.m_gameObject.m_activeSelf)
                {
                    child.m_gameObject.DeactivateHierarchy();
                }
            }
        }
    }
}
