// Stand-in for UnityEngine.Transform (Unity is not available here).
using System.Collections;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Position in the hierarchy: parent, ordered children, and a plain (unrotated) position.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        private Vector3 m_localPosition;
        private Vector3 m_localScale = Vector3.one;
        private Vector3 m_localEulerAngles;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Vector3 position
        {
            // Unlike Unity, the parents' scale and rotation are not applied, so world position is
            // just the sum of local positions up the chain.
            get { return (object)m_parent == null ? m_localPosition : m_parent.position + m_localPosition; }
            set { m_localPosition = (object)m_parent == null ? value : value - m_parent.position; }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        public void SetParent(Transform _parent)
        {
            SetParent(_parent, true);
        }

        public void SetParent(Transform _parent, bool worldPositionStays)
        {
            for (Transform node = _parent; (object)node != null; node = node.m_parent)
            {
                if (ReferenceEquals(node, this))
                {
                    return;
                }
            }
            GameObject owner = m_gameObject;
            bool wasActive = owner.activeInHierarchy;
            Vector3 worldPosition = position;
            if ((object)m_parent != null)
            {
                Engine.RemoveReference(m_parent.m_children, this);
            }
            m_parent = _parent;
            if ((object)_parent != null)
            {
                _parent.m_children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
            }
            bool isActive = owner.activeInHierarchy;
            if (!wasActive && isActive)
            {
                owner.ActivateHierarchy();
            }
            else if (wasActive && !isActive)
            {
                owner.DeactivateHierarchy();
            }
        }

        public Transform GetChild(int _index)
        {
            // A bad index throws ArgumentOutOfRangeException from the list here, where Unity
            // throws a UnityException.
            return m_children[_index];
        }

        public Transform Find(string _name)
        {
            Transform node = this;
            foreach (string part in _name.Split('/'))
            {
                node = node.m_children.Find(child => child.m_gameObject.m_name == part);
                if ((object)node == null)
                {
                    return null;
                }
            }
            return node;
        }

        public void SetAsFirstSibling()
        {
            if ((object)m_parent != null)
            {
                Engine.RemoveReference(m_parent.m_children, this);
                m_parent.m_children.Insert(0, this);
            }
        }

        public void SetAsLastSibling()
        {
            if ((object)m_parent != null)
            {
                Engine.RemoveReference(m_parent.m_children, this);
                m_parent.m_children.Add(this);
            }
        }

        public void Rotate(float _xAngle, float _yAngle, float _zAngle)
        {
            m_localEulerAngles = m_localEulerAngles + new Vector3(_xAngle, _yAngle, _zAngle);
        }

        public IEnumerator GetEnumerator()
        {
            // This enumerates a copy, so reparenting children inside a foreach skips none of them
            // here, as it can in Unity.
            return m_children.ToArray().GetEnumerator();
        }
    }
}
