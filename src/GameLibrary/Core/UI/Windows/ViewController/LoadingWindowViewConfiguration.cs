using GameLibrary.Core.Scenes.Managers;
using UnityEngine;

namespace GameLibrary.Core.UI.Windows.ViewController
{
    /// <summary>
    /// Configuration of the loading window: the level it loads while shown, if any.
    /// </summary>
    [CreateAssetMenu( menuName = "Game Library/UI/Window Configuration/Loading" )]
    public class LoadingWindowViewConfiguration : WindowConfiguration
    {
        public WaitForNextLevel NextLevelLoader;
    }
}
