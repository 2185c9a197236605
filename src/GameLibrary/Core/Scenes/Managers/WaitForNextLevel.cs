using UnityEngine;
using UnityEngine.SceneManagement;

namespace GameLibrary.Core.Scenes.Managers
{
    /// <summary>
    /// Names the level a loading window loads.
    /// </summary>
    [CreateAssetMenu( menuName = "Game Library/Scenes/Next Level" )]
    public class WaitForNextLevel : ScriptableObject
    {
        public string LevelName;

        public void Load()
        {
            SceneManager.LoadScene(LevelName);
        }
    }
}
