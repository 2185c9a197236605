using System;
using System.Globalization;
using System.IO;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Addons;
using GameLibrary.Core.UI.Windows.Controller;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Starts the game as the host does, with its save folder in a fresh temporary directory.
    /// </summary>
    public abstract class GameRun : IDisposable
    {
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "valvarex-tests-" + Guid.NewGuid().ToString("N"));

        protected GameRun()
        {
            Directory.CreateDirectory(DataPath);
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        protected static WindowManager WindowMgr
        {
            get { return ((UIBackendAddon)GameApp.Instance.GetAddon<IBackendAddon>(UIBackendAddon.ADDON_TOKEN)).WindowManager; }
        }

        protected static T Find<T>() where T : UnityEngine.Object
        {
            return UnityEngine.Object.FindObjectOfType<T>();
        }

        protected void Start()
        {
            Player.Reset();
            Prefabs.Build(typeof(GameApp));
            Player.Settle();
        }

        public void Dispose()
        {
            Player.Reset();
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
            Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABLE", null);
            Environment.SetEnvironmentVariable("ADS_VIDEO_AVAILABLE", null);
            Directory.Delete(DataPath, true);
        }
    }
}
