// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity is not available here).
using StandIn;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Level loading: at the end of the frame, the previous level's root objects (not DontDestroyOnLoad) are destroyed and
    /// the component types listed in Assets/Scenes/&lt;level&gt;.json ({"Roots": [...]}) are built as prefabs.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string _sceneName)
        {
            Engine.RequestScene(_sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene(Engine.s_sceneName);
        }
    }
}
