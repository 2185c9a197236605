// Stand-in for UnityEngine.Object (Unity is not available here).
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. A destroyed object compares equal to null and converts to false.
    /// </summary>
    public class Object
    {
        internal readonly int m_instanceId;
        internal string m_name = "";
        internal bool m_destroyed;
        internal bool m_destroying;

        public Object()
        {
            m_instanceId = Engine.Register(this);
        }

        public string name
        {
            get
            {
                Component component = this as Component;
                return (object)component != null && (object)component.m_gameObject != null ? component.m_gameObject.m_name : m_name;
            }
            set
            {
                Component component = this as Component;
                if ((object)component != null && (object)component.m_gameObject != null)
                {
                    component.m_gameObject.m_name = value;
                }
                else
                {
                    m_name = value;
                }
            }
        }

        public int GetInstanceID()
        {
            return m_instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object _other)
        {
            if (_other != null && !(_other is Object))
            {
                return false;
            }
            return this == (Object)_other;
        }

        public override int GetHashCode()
        {
            return m_instanceId;
        }

        public static bool operator ==(Object _x, Object _y)
        {
            bool xNull = (object)_x == null || _x.m_destroyed;
            bool yNull = (object)_y == null || _y.m_destroyed;
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(_x, _y);
        }

        public static bool operator !=(Object _x, Object _y)
        {
            return !(_x == _y);
        }

        public static implicit operator bool(Object _object)
        {
            return (object)_object != null && !_object.m_destroyed;
        }

        //-----------------------------------------------------------------------------

        public static Object Instantiate(Object _original)
        {
            return Engine.Instantiate(_original, null);
        }

        public static GameObject Instantiate(GameObject _original, Transform _parent)
        {
            return (GameObject)Engine.Instantiate(_original, _parent);
        }

        public static GameObject Instantiate(GameObject _original, Transform _parent, bool worldPositionStays)
        {
            // worldPositionStays is ignored here, so this acts like the two-argument overload,
            // whereas Unity uses it to choose whether the copy keeps its world position or its
            // local position under the parent.
            return (GameObject)Engine.Instantiate(_original, _parent);
        }

        public static T Instantiate<T>(T _original) where T : Object
        {
            return (T)Engine.Instantiate(_original, null);
        }

        public static T Instantiate<T>(T _original, Transform _parent) where T : Object
        {
            return (T)Engine.Instantiate(_original, _parent);
        }

        public static void Destroy(Object _object)
        {
            Engine.QueueDestroy(_object, 0f);
        }

        public static void Destroy(Object _object, float _delay)
        {
            Engine.QueueDestroy(_object, _delay);
        }

        public static void DestroyImmediate(Object _object)
        {
            Engine.DestroyNow(_object);
        }

        public static void DontDestroyOnLoad(Object _target)
        {
            GameObject gameObject = _target as GameObject;
            if ((object)gameObject == null && _target is Component)
            {
                gameObject = ((Component)_target).m_gameObject;
            }
            // Unity accepts only a root object or a component on one, and warns otherwise, but
            // this stub accepts any object and sets the flag on its Root.
            if ((object)gameObject != null)
            {
                gameObject.Root.m_dontDestroyOnLoad = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            List<Object> found = Engine.FindObjects(typeof(T), true);
            return found.Count > 0 ? (T)found[0] : null;
        }

        public static Object FindObjectOfType(Type _type)
        {
            List<Object> found = Engine.FindObjects(_type, true);
            return found.Count > 0 ? found[0] : null;
        }

        public static Object[] FindObjectsOfType(Type _type)
        {
            return Engine.FindObjects(_type, false).ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<Object> found = Engine.FindObjects(typeof(T), false);
            T[] result = new T[found.Count];
            for (int i = 0; i < found.Count; i++)
            {
                result[i] = (T)found[i];
            }
            return result;
        }
    }
}
