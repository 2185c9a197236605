/*
 * Shows a popup for a locked zone. The zone's name, logo and background colour come from the
 * window configuration's SpawnLocation, and one row per unlock requirement is spawned from a
 * prefab using tweak data cached at initialize. DynamicConfigure builds the rows and subscribes
 * ClosePopup to the configuration's close event. OnHide destroys the rows and unsubscribes, so
 * each show and hide cycle starts from an empty row list. Every use casts Configuration directly,
 * so it must be a B38_InGameZoneLockedWindowConfiguration.
 */
using DRATAVIO.VALVAREX.Gameplay.Common;
using System.Collections.Generic;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.UI.Loading;
using DRATAVIO.VALVAREX.UI.Windows.Components.B38_InGameZoneLocked;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.Localization;
using GameLibrary.Core.UI.Addons;
using GameLibrary.Core.UI.Localization;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Core.Utils;
using GameLibrary.Gameplay.Tweaks.Addons;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    // ReSharper disable once InconsistentNaming
    public class B38_InGameZoneLockedWindowViewController : PopupWindowViewController
    {
        public TMP_Text ZoneNameLabel;
        public Image ZoneBackgroundImage;
        [FormerlySerializedAs("ZoneImage")] public Image ZoneLogoImage;
        public GameObject RequisitePrefab;
        public Transform RequisitesParent;

        /// <summary>
        /// Tweak data cached in OnInitialize and released in OnTerminate; it stays null when the
        /// addon found is not a TweaksBackendAddon.
        /// </summary>
        private VALVAREXTweaksData m_tweakData;

        /// <summary>
        /// Rows spawned for the current showing. The list also works as a flag: a non-empty list
        /// means the rows are already built.
        /// </summary>
        private readonly List<GameObject> m_toBeRemoved = new List<GameObject>(6);

        protected override void DoTranslateImpl()
        {
            base.DoTranslateImpl();
            var cfg = (B38_InGameZoneLockedWindowConfiguration)Configuration;
            ZoneNameLabel.text = TranslationMgr.GetString(cfg.Location.LocationTranslationID);
        }

        protected internal override void OnInitialize()
        {
            base.OnInitialize();
            var app = Singleton<GameApp>.Instance;
            var tweaksAddon = app.GetAddon<IBackendAddon>(TweaksBackendAddon.ADDON_TOKEN) as TweaksBackendAddon;
            if (tweaksAddon != null)
            {
                m_tweakData = (VALVAREXTweaksData) tweaksAddon.Data;
            }
        }

        protected internal override void OnTerminate()
        {
            m_tweakData = null;
            base.OnTerminate();
        }

        protected internal override void DynamicConfigure()
        {
            base.DynamicConfigure();

            // Skips rebuilding while rows from an earlier configure are still present. OnHide
            // clears the list, so the next showing builds fresh rows.
            if (Configuration == null || m_toBeRemoved.Count > 0)
            {
                return;
            }

            var configuration = (B38_InGameZoneLockedWindowConfiguration) Configuration;
            // This listener is paired with the RemoveListener in OnHide; both must stay in step or
            // the configuration asset keeps calling a hidden window. A zone with no requirement
            // rows is configured again, so the listener is removed before it is added.
            configuration.OnClosePoupEvent.RemoveListener(ClosePopup);
            configuration.OnClosePoupEvent.AddListener(ClosePopup);

            SpawnLocation spawnLocation = configuration.Location;
            ZoneBackgroundImage.color = spawnLocation.LogoBackgroundColor;
            ZoneLogoImage.sprite = spawnLocation.LogoSprite;

            // One prefab row per requirement of this zone. For example, a zone with two
            // requirements gets two InGameUnlockRequirement rows under RequisitesParent, and each
            // row is tracked so it can be destroyed later.
            var unlockedReq = m_tweakData.GetZoneUnlockRequirement(spawnLocation.ZoneId).Requirements;
            foreach (var req in unlockedReq)
            {
                var go = Instantiate(RequisitePrefab, RequisitesParent);
                m_toBeRemoved.Add(go);
                var requirement = go.GetComponent<InGameUnlockRequirement>();
                requirement.SetUnlockRequisite(req);
            }
        }

        protected internal override void OnHide()
        {
            foreach (var req in m_toBeRemoved)
            {
                Destroy(req);
            }
            // Clearing after the destroy calls lets the next DynamicConfigure pass its guard and
            // build new rows.
            m_toBeRemoved.Clear();
            if (Configuration != null)
            {
                var cfg = (B38_InGameZoneLockedWindowConfiguration)Configuration;
                cfg.OnClosePoupEvent.RemoveListener(ClosePopup);
            }
            base.OnHide();
        }
    }

    
}
