/*
 * Sets up the UI at app start. It loads the saved language into a translation manager, creates an
 * entry in the app data if there is none, and instantiates the UI root. It then hands the root's
 * window manager the translator, and from that point the first window opens. Other code reaches
 * the manager through this addon's WindowManager.
 */
using GameLibrary.Core.Addons;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Addons.Config;
using GameLibrary.Core.UI.Localization;
using GameLibrary.Core.UI.Windows.Controller;
using UnityEngine;

namespace GameLibrary.Core.UI.Addons
{
    /// <summary>
    /// The UI backend: loads the saved language and creates the UI root with its window manager.
    /// </summary>
    [CreateAssetMenu( menuName = "Game Library/UI/Backend Addon" )]
    public class UIBackendAddon : Addon, IBackendAddon
    {
        public const string ADDON_TOKEN = "UIBackendAddon";

        public GameObject UIRootPrefab;

        //-----------------------------------------------------------------------------

        public override string Token { get { return ADDON_TOKEN; } }

        public WindowManager WindowManager { get; private set; }

        public TranslationManager TranslationMgr { get; private set; }

        //-----------------------------------------------------------------------------

        protected internal override void Initialize( GameApp _app )
        {
            base.Initialize(_app);

            // The cast gives null both when nothing is stored and when the stored entry is of
            // another type; either way a default English entry replaces it.
            UIAddonData data = _app.AppData.GetAddonData(ADDON_TOKEN) as UIAddonData;
            if (data == null)
            {
                data = new UIAddonData();
                // Storing the entry in AppData lets a later RequestSaveAppData persist it; nothing
                // is saved here.
                _app.AppData.AddonDatas[ADDON_TOKEN] = data;
            }

            TranslationMgr = new TranslationManager();
            TranslationMgr.LoadLocale(data.Locale);

            // DontDestroyOnLoad keeps the UI root and its windows across scene loads.
            GameObject root = Instantiate(UIRootPrefab);
            DontDestroyOnLoad(root);

            // Set before the manager opens its first window, whose inputs look it up here.
            WindowManager = root.GetComponent<WindowManager>();
            WindowManager.Initialize(TranslationMgr);
        }
    }
}
