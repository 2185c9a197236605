// Stand-in for UnityEngine.SceneManagement.Scene (Unity is not available here).

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// A loaded level; only its name.
    /// </summary>
    public struct Scene
    {
        private readonly string m_name;

        internal Scene(string _name)
        {
            m_name = _name;
        }

        public string name
        {
            get { return m_name; }
        }
    }
}
