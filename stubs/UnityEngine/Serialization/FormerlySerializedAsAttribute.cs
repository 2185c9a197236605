// Stand-in for UnityEngine.Serialization.FormerlySerializedAsAttribute (Unity is not available here).
using System;

namespace UnityEngine.Serialization
{
    /// <summary>
    /// The field's former name; asset and prefab JSON may still use it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        private readonly string m_oldName;

        public FormerlySerializedAsAttribute(string _oldName)
        {
            m_oldName = _oldName;
        }

        public string oldName
        {
            get { return m_oldName; }
        }
    }
}
