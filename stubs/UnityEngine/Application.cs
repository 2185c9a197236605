// Stand-in for UnityEngine.Application (Unity is not available here).
using System;
using System.IO;
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Quitting ends the player's run; the data path and reachability come from environment variables, streaming assets are Assets/.
    /// </summary>
    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(AppContext.BaseDirectory, "SaveData");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>The read-only data shipped with the game: the Assets folder (StandIn.Assets.Root).</summary>
        public static string streamingAssetsPath
        {
            get { return Assets.Root; }
        }

        public static NetworkReachability internetReachability
        {
            get
            {
                string value = Environment.GetEnvironmentVariable("UNITY_INTERNET_REACHABLE");
                bool off = value != null && (value.Trim() == "0" || value.Trim().Equals("false", StringComparison.OrdinalIgnoreCase));
                return off ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }

        public static void Quit()
        {
            Player.IsQuitting = true;
        }
    }
}
