using System.Collections.Generic;
using GameLibrary.Core.Addons;
using UnityEngine;

namespace GameLibrary.Core.App
{
    /// <summary>
    /// The app's asset: the addons it creates and the type of its app data.
    /// </summary>
    [CreateAssetMenu( menuName = "Game Library/App/Configuration" )]
    public class GameAppConfig : ScriptableObject
    {
        public List<Addon> Addons;
        public string AppDataType;
    }
}
