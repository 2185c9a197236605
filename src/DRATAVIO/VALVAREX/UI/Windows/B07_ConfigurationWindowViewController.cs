/*
 * Settings popup that mirrors the app config and UI addon data into sliders, labels and a language
 * flag, and writes user changes straight back. OnInitialize destroys the cheats object and caches
 * both config objects. DynamicConfigure copies stored values into the controls and picks the
 * current language, and the handlers then update config, audio manager or translation manager.
 * Hiding requests an app-data save and mutes car and gameplay effects. DoTranslateImpl also
 * redraws units and flag, so it needs the caches and a current language set first.
 */
using GameLibrary.Core.UI.Addons.Config;
using GameLibrary.Core.UI.Addons;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Core.Utils;
using GameLibrary.Gameplay.Rewards.Managers.Bundles.Addons;
using DRATAVIO.VALVAREX.Config;

using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    public class B07_ConfigurationWindowViewController : PopupWindowViewController
    {
        /****************************************************************************/
        //  STRUCTS
        /****************************************************************************/
        [System.Serializable]
        public class LanguageDef
        {
            /// <summary>
            /// Matched against the UI data's Locale to find the current entry, and written back to
            /// it when the user cycles languages.
            /// </summary>
            public UnityEngine.SystemLanguage Language;

            public Sprite Sprite;
        }
        /****************************************************************************/
        //  EXPOSED ATTRIBUTES
        /****************************************************************************/
        public TMP_Text PopupTitleLabel;

        // UNITS
        [Header("Units")]
        public TMP_Text UnitsTitleLabel;
        public TMP_Text UnitsValueLabel;

        // LANGUAGE
        [Header("Languages")]
        public TMP_Text LanguageLabel;
        public Image LanguageImage;
        /// <summary>
        /// The array order sets ChangeLocaleHandler's cycling order. The stored locale must appear
        /// here, since DynamicConfigure uses Enumerable.First, which throws when nothing matches.
        /// </summary>
        public LanguageDef[] Languages;

        // CLOUD
        [Header("Cloud")]
        public TMP_Text SaveOnCloudLabel;
        /// <summary>
        /// Used as an on/off switch: DynamicConfigure sets it to 0 or 1, and only exactly 1 reads
        /// back as on.
        /// </summary>
        public Slider SaveOnCloudSlider;
        [Header("Notifications")]

        public TMP_Text EnableNotificationsLabel;
        public Slider EnableNotificationsSlider;

        // AUDIO
        [Header("Audio")]
        public TMP_Text AudioTitleLabel;
        public TMP_Text FxVolumeLabel;
        public Slider FxVolumeSlider;
        public TMP_Text MusicVolumeLabel;
        public Slider MusicVolumeSlider;
        public TMP_Text EngineVolumeLabel;
        public Slider EngineVolumeSlider;

        // EXTRAS
        [Header("Rate Us!")]
        public TMPro.TMP_Text RateUsButtonLabel;

        [Header("Cheats")]
        public GameObject CheatsParent;
        /****************************************************************************/
        //  ATTRIBUTES
        /****************************************************************************/
        VALVAREXAppConfig m_appCfg;
        /// <summary>
        /// Null when the app's data for the UI token is not UIAddonData; DynamicConfigure then
        /// skips the locale lookup.
        /// </summary>
        UIAddonData m_uiCfg;

        /// <summary>
        /// Points at one entry of Languages; ChangeLocaleHandler finds its position by reference,
        /// and when it is null the next press starts at the first entry.
        /// </summary>
        LanguageDef m_currentLocale;
        /****************************************************************************/
        //  OVERRIDES
        /****************************************************************************/
        override protected void DoTranslateImpl() {
            base.DoTranslateImpl();
            PopupTitleLabel.text = TranslationMgr.GetString("STR_SETTINGS_TITLE");

            UnitsTitleLabel.text = TranslationMgr.GetString("STR_UNITS");

            LanguageLabel.text = TranslationMgr.GetString("STR_LANGUAGE");

            SaveOnCloudLabel.text = TranslationMgr.GetString("STR_CLOUD");

            EnableNotificationsLabel.text = TranslationMgr.GetString("STR_NOTIFICATIONS");

            AudioTitleLabel.text = TranslationMgr.GetString("STR_AUDIO");
            FxVolumeLabel.text = TranslationMgr.GetString("STR_FX");
            MusicVolumeLabel.text = TranslationMgr.GetString("STR_MUSIC");
            EngineVolumeLabel.text = TranslationMgr.GetString("STR_ENGINE");

            RateUsButtonLabel.text = TranslationMgr.GetString("STR_RATE_US");

            UpdateUnitsUI();
            UpdateLocaleUI();
        }
        override protected internal void OnInitialize() {
            // destroy cheats
            DestroyImmediate(CheatsParent);
            // intialize
            base.OnInitialize();
            // get appdata
            if (Singleton<GameLibrary.Core.App.GameApp>.IsInstanceValid) {
                GameLibrary.Core.App.GameApp app = Singleton<GameLibrary.Core.App.GameApp>.Instance;

                // Direct cast, so AppData must be a VALVAREXAppConfig; both caches stay null when
                // no valid GameApp instance exists.
                m_appCfg = (VALVAREXAppConfig)app.AppData;
                m_uiCfg = app.AppData.GetAddonData(UIBackendAddon.ADDON_TOKEN) as UIAddonData;
            }
        }
        override protected internal void OnTerminate() {
            // free appdata
            m_appCfg = null;

            m_uiCfg = null;

            base.OnTerminate();
        }
        override protected internal void DynamicConfigure() {
            base.DynamicConfigure();

            // Booleans become 1 and 0, the values the toggle handlers compare against.
            SaveOnCloudSlider.value = m_appCfg.SaveOnCloud ? 1.0f : 0.0f;
            EnableNotificationsSlider.value = m_appCfg.EnabledNotifications ? 1.0f : 0.0f;

            FxVolumeSlider.value = m_appCfg.FxVolume;
            MusicVolumeSlider.value = m_appCfg.MusicVolume;
            EngineVolumeSlider.value = m_appCfg.CarFxVolume;

            if (m_uiCfg!=null) {
                // Skipped without UI data, leaving m_currentLocale at its previous value, which
                // may be null.
                m_currentLocale = System.Linq.Enumerable.First(Languages, _l => _l.Language == m_uiCfg.Locale);
            }
        }

        override protected internal void OnHide() {
            // save
            if (Singleton<GameLibrary.Core.App.GameApp>.IsInstanceValid) {
                // The handlers have already changed the config in place; this asks the app to save
                // it.
                Singleton<GameLibrary.Core.App.GameApp>.Instance.RequestSaveAppData();
            }

            // block audio out popup
            Singleton<DRATAVIO.VALVAREX.Audio.ManagerAudio.ManagerAudio>.Instance.MuteCarFx();
            Singleton<DRATAVIO.VALVAREX.Audio.ManagerAudio.ManagerAudio>.Instance.MuteGameplayFx();

            base.OnHide();
        }

        /****************************************************************************/
        //  INTERACTION
        /****************************************************************************/

        public void ToggleSaveOnCloudHandler(float _value) {
            // Exact comparison: only a value of exactly 1.0 turns the option on, and any other
            // value, such as 0.5, turns it off.
            m_appCfg.SaveOnCloud = _value == 1.0f;
        }

        public void ToggleEnableNotificationsHandler(float _value) {
            m_appCfg.EnabledNotifications = _value == 1.0f;
        }

        public void ToggleFxVolumeHandler(float _value) {
            // Stored in the config and applied to the audio manager at once, so the change is
            // heard while the slider moves.
            m_appCfg.FxVolume = _value;
            Singleton<DRATAVIO.VALVAREX.Audio.ManagerAudio.ManagerAudio>.Instance.SetFxVolume(_value);
        }

        public void ToggleMusicVolumeHandler(float _value) {
            m_appCfg.MusicVolume = _value;
            Singleton<DRATAVIO.VALVAREX.Audio.ManagerAudio.ManagerAudio>.Instance.SetMusicVolume(_value);
        }

        public void ToggleEngineVolumeHandler(float _value) {
            m_appCfg.CarFxVolume = _value;
            Singleton<DRATAVIO.VALVAREX.Audio.ManagerAudio.ManagerAudio>.Instance.SetCarFxVolume(_value);
        }

        public void ChangeSpeedDisplayHandler() {
            VALVAREXAppConfig.DisplayUnits[] Units = (VALVAREXAppConfig.DisplayUnits[])System.Enum.GetValues(typeof(VALVAREXAppConfig.DisplayUnits));
            // FindIndex gives -1 when the current unit is not found, which becomes index 0.
            // Example with three values: a current unit at position 2 gives 3, which wraps to 0.
            int index = System.Array.FindIndex(Units, (VALVAREXAppConfig.DisplayUnits _i) => _i == m_appCfg.Units) + 1;
            if (index >= Units.Length) {
                index = 0;
            }

            m_appCfg.Units = Units[index];

            UpdateUnitsUI();

            // Reloads the locale already stored; it does not change the language.
            TranslationMgr.LoadLocale(m_uiCfg.Locale);
        }

        public void ChangeLocaleHandler() {
            // move on
            int index = System.Array.FindIndex(Languages, (LanguageDef _i) => _i == m_currentLocale) + 1;
            // Past the last entry wraps to the first, so repeated presses cycle endlessly; a
            // current locale not found gives -1, which also lands on 0.
            if (index >= Languages.Length) {
                index = 0;
            }

            m_currentLocale = Languages[index];
            // update ui
            UpdateLocaleUI();
            // store
            m_uiCfg.Locale = m_currentLocale.Language;

            // Loads the new locale only after it has been stored in the UI data.
            TranslationMgr.LoadLocale(m_uiCfg.Locale);
        }
        private void UpdateLocaleUI() {
            // Needs m_currentLocale set, which DynamicConfigure or ChangeLocaleHandler provides.
            LanguageImage.sprite = m_currentLocale.Sprite;
        }
        private void UpdateUnitsUI() {
            // Any unit other than MpH shows the km/h label.
            UnitsValueLabel.text = TranslationMgr.GetString(m_appCfg.Units == VALVAREXAppConfig.DisplayUnits.MpH ? "STR_M_H" : "STR_KM_H");
        }
    }
}
