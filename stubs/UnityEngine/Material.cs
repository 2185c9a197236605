// Stand-in for UnityEngine.Material (Unity is not available here).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A blank placeholder material that keeps the float properties set on it.
    /// </summary>
    public class Material : Object
    {
        private readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();

        internal Material()
        {
        }

        public void SetFloat(string _name, float _value)
        {
            m_floats[_name] = _value;
        }

        public float GetFloat(string _name)
        {
            float value;
            return m_floats.TryGetValue(_name, out value) ? value : 0f;
        }
    }
}
