/*
 * Gives each test class instance its own temporary save folder and passes it to the game through
 * the UNITY_PERSISTENT_DATA_PATH variable. Start resets the player and builds the game around
 * GameApp. The static properties reach the window manager, current slot, wallet and reward data
 * through GameApp.Instance, so they can be used only after Start. Dispose resets the player,
 * clears the environment variables and deletes the folder. Test parallelization is off for the
 * assembly because environment variables and the static GameApp.Instance are shared by the whole
 * process.
 */
using System;
using System.Globalization;
using System.IO;
using DRATAVIO.VALVAREX.SaveGame.Data;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Addons;
using GameLibrary.Core.UI.Windows.Controller;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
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
        /// <summary>
        /// The GUID in the folder name keeps test instances from sharing save files.
        /// </summary>
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "valvarex-tests-" + Guid.NewGuid().ToString("N"));

        protected GameRun()
        {
            Directory.CreateDirectory(DataPath);
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
            // With the invariant culture, labels formatted with the current culture, such as
            // "8,000", read the same on every machine.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        protected static WindowManager WindowMgr
        {
            get { return ((UIBackendAddon)GameApp.Instance.GetAddon<IBackendAddon>(UIBackendAddon.ADDON_TOKEN)).WindowManager; }
        }

        protected static VALVAREXSlot Slot
        {
            get { return GameApp.Instance.UserMgr.GetCurrentUser.GetCurrentSlot<VALVAREXSlot>(); }
        }

        protected static VALVAREXWallet Wallet
        {
            get { return (VALVAREXWallet)GameApp.Instance.UserMgr.GetCurrentUser.Wallet; }
        }

        protected static RewardAddonUserData Rewards
        {
            get { return (RewardAddonUserData)GameApp.Instance.UserMgr.GetCurrentUser.GetAddonData(RewardBackendAddon.ADDON_TOKEN); }
        }

        // What the action logs on stderr (analytics, ads).
        protected static string Logged( Action _action )
        {
            StringWriter log = new StringWriter();
            TextWriter stderr = Console.Error;
            // Console.Error is swapped for a buffer. The finally restores it even when the action
            // throws, so later output is not captured by mistake.
            Console.SetError(log);
            try
            {
                _action();
            }
            finally
            {
                Console.SetError(stderr);
            }
            return log.ToString();
        }

        protected static void Click( string _button )
        {
            // The command's output goes to TextWriter.Null; callers check only its effects on the
            // game.
            Player.Execute("click " + _button, TextWriter.Null);
        }

        protected static T Find<T>() where T : UnityEngine.Object
        {
            return UnityEngine.Object.FindObjectOfType<T>();
        }

        protected void Start()
        {
            // DataPath is kept across calls, so a second Start inside a fact restarts the game on
            // the data it has already saved. The tests use this to check persistence.
            Player.Reset();
            Screen.Install();
            Prefabs.Build(typeof(GameApp));
            Player.Settle();
        }

        public void Dispose()
        {
            Player.Reset();
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
            Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABLE", null);
            Environment.SetEnvironmentVariable("ADS_VIDEO_AVAILABLE", null);
            // The recursive delete removes the save files the game wrote under the folder.
            Directory.Delete(DataPath, true);
        }
    }
}
