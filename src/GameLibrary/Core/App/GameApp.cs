/*
 * Bootstraps the app from its config asset. In Awake it loads or creates the app data, creates an
 * empty user manager and brings up the addons in two passes: all are registered by token first,
 * then all are initialised. GetAddon resolves tokens against that map. The current user is not
 * loaded here; UserManager.LoadCurrentUser does that later through LoadUser and LoadNewUser. Both
 * kinds of data are read from and written to JSON with shared serializer settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameLibrary.Core.Addons;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.SaveGame.Data;
using GameLibrary.Core.Utils;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;

namespace GameLibrary.Core.App
{
    /// <summary>
    /// The start of the app: creates and initialises the addons of its asset, owns the app data
    /// and the user manager, and saves both as JSON under the persistent data path.
    /// </summary>
    public class GameApp : Singleton<GameApp>
    {
        private const string APP_DATA_FILE = "app.json";
        private const string USER_DATA_FILE = "user.json";
        /// <summary>
        /// Read from the streaming assets path as the template for a first-time user; saves never
        /// write back to it.
        /// </summary>
        private static readonly string NEW_USER_FILE = Path.Combine("SaveGame", "NewUser.json");

        /// <summary>
        /// Auto type names let derived slots and addon data, such as UIAddonData held as AddonData,
        /// come back as their own types.
        /// </summary>
        private static readonly JsonSerializerSettings s_jsonSettings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            Formatting = Formatting.Indented
        };

        public GameAppConfig Config;

        public UnityEvent OnAppReadyEvent = new UnityEvent();

        private readonly Dictionary<string, IAddon> m_addons = new Dictionary<string, IAddon>();

        //-----------------------------------------------------------------------------

        public AppData AppData { get; private set; }

        public UserManager UserMgr { get; private set; }

        //-----------------------------------------------------------------------------

        protected override void Awake()
        {
            base.Awake();
            DontDestroyOnLoad(gameObject);

            // When no app.json exists yet, an instance of the type named in Config.AppDataType is
            // created, so a game can supply its own AppData subclass.
            AppData = Load<AppData>(Path.Combine(Application.persistentDataPath, APP_DATA_FILE)) ?? (AppData)Activator.CreateInstance(Type.GetType(Config.AppDataType));
            UserMgr = new UserManager();

            // Every addon is registered before any is initialised, so each can look up the others.
            foreach (Addon addon in Config.Addons)
            {
                // If two addons share a token, the later one replaces the earlier in the map,
                // although both are still initialised below.
                m_addons[addon.Token] = addon;
            }
            foreach (Addon addon in Config.Addons)
            {
                addon.Initialize(this);
            }
        }

        private void Start()
        {
            // Raised on the first frame, once every window opened on start listens.
            OnAppReadyEvent.Invoke();
        }

        //-----------------------------------------------------------------------------

        public T GetAddon<T>( string _token ) where T : class
        {
            // Returns null both when no addon has the token and when the addon is not a T.
            return GetAddon(_token) as T;
        }

        public IAddon GetAddon( string _token )
        {
            IAddon addon;
            m_addons.TryGetValue(_token, out addon);
            return addon;
        }

        public IEnumerable<T> GetAddons<T>() where T : class
        {
            return m_addons.Values.OfType<T>();
        }

        //-----------------------------------------------------------------------------

        public void RequestSaveGame( Action _onSaved = null )
        {
            // The write is synchronous, so _onSaved runs only after the file is on disk.
            Save(USER_DATA_FILE, UserMgr.GetCurrentUser);

            if (_onSaved != null)
            {
                _onSaved();
            }
        }

        public void RequestSaveAppData()
        {
            Save(APP_DATA_FILE, AppData);
        }

        //-----------------------------------------------------------------------------

        internal UserData LoadUser()
        {
            return Load<UserData>(Path.Combine(Application.persistentDataPath, USER_DATA_FILE));
        }

        internal UserData LoadNewUser()
        {
            return Load<UserData>(Path.Combine(Application.streamingAssetsPath, NEW_USER_FILE));
        }

        private static T Load<T>( string _path ) where T : class
        {
            // A missing file yields null, and each caller supplies its own default.
            return File.Exists(_path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(_path), s_jsonSettings) : null;
        }

        private static void Save<T>( string _file, T _data )
        {
            // Every save goes under the persistent data path and is serialised as the declared
            // type T, with type names added only where they differ.
            File.WriteAllText(Path.Combine(Application.persistentDataPath, _file), JsonConvert.SerializeObject(_data, typeof(T), s_jsonSettings));
        }
    }
}
