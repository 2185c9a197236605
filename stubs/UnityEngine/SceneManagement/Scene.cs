// Stand-in for UnityEngine.SceneManagement.Scene (Unity is not available here).
using System.Collections.Generic;
using StandIn;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// A loaded level: its name and its root objects.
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

        /// <summary>The live root objects of the level, active or not; DontDestroyOnLoad ones are in no level.</summary>
        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> roots = Engine.LiveGameObjects(true).FindAll(gameObject => (object)gameObject.m_transform.m_parent == null
                && !gameObject.m_template && !gameObject.m_dontDestroyOnLoad && !gameObject.m_held);
            return roots.ToArray();
        }
    }
}
