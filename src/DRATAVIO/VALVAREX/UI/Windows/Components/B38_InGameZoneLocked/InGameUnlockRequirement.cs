/*
 * Shows one unlock requirement as a row with a class title, an icon, a value string and a check
 * mark. SetUnlockRequisite stores the requirement and sets the icon, value colour and check from
 * whether it is fulfilled. It then fills the texts at once when a translation manager exists.
 * Later translations refresh the texts through DoTranslateImpl.
 */
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.ZoneUnlock;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.ZoneUnlock.Implementation;
using DRATAVIO.VALVAREX.UI.Utils;
using GameLibrary.Core.UI.Localization;
using GameLibrary.Core.Utils;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
// ReSharper disable InconsistentNaming

namespace DRATAVIO.VALVAREX.UI.Windows.Components.B38_InGameZoneLocked
{
    public class InGameUnlockRequirement : LocalizableMonoBehaviour
    {
        public AvailableCars AvailableCars;
        public AvailableCarClasses AvailableCarClasses;

        [Header("Requirement")]
        public TextMeshProUGUI lbrequeriment1Header;
        public Image spRequeriment1Icon;
        public TextMeshProUGUI lbrequeriment1RequerimentValue;
        public GameObject requeriment1Check;

        [Header("Zone states colors")]
        public Color requerimentCompleteColor;

        /// <summary>
        /// Null until SetUnlockRequisite runs; DoTranslateImpl leaves the texts untouched while it
        /// is null.
        /// </summary>
        private Requirement m_req;

        protected override bool AutoTranslateOnEnable
        {
            get { return true; }
        }

        protected override void DoTranslateImpl()
        {
            if (m_req != null)
            {
                lbrequeriment1Header.text = GetTitleFormRequirement(m_req);
                lbrequeriment1RequerimentValue.text = m_req.GetDisplayString();
            }
        }

        public void SetUnlockRequisite(Requirement _req)
        {
            m_req = _req;

            bool isFulfilled = m_req.IsFullilled();
            
            spRequeriment1Icon.sprite = CarClass2Text.GetIconFromRequirement(AvailableCars, AvailableCarClasses, m_req);
            // A fulfilled requirement shows its value in requerimentCompleteColor; others show it
            // in white.
            lbrequeriment1RequerimentValue.color = isFulfilled ? requerimentCompleteColor : Color.white;
            requeriment1Check.gameObject.SetActive(isFulfilled);

            // Fills the texts right away instead of waiting for the next translation; this is
            // skipped when no TranslationMgr is set.
            if (TranslationMgr != null) DoTranslateImpl();
        }

        /// <summary>
        /// Type checks run in order, and the first match supplies the title key.
        /// TotalOwnedCarCountRequirement is tested after the per-class types. A requirement of none
        /// of these types gets an empty title.
        /// </summary>
        private string GetTitleFormRequirement(Requirement _req)
        {
            if (_req is TotalOwnedClassicCarCountRequirement)
            {
                return TranslationMgr.GetString("STR_CLASS_CLASSIC");
            }
            if (_req is TotalOwnedLightWeightCarCountRequirement)
            {
                return TranslationMgr.GetString("STR_CLASS_LIGHTWEIGHT");
            }
            if (_req is TotalOwnedSportCarCountRequirement)
            {
                return TranslationMgr.GetString("STR_CLASS_SPORT");
            }
            if (_req is TotalOwnedElectricCarCountRequirement)
            {
                return TranslationMgr.GetString("STR_CLASS_ELECTRIC");
            }
            if (_req is TotalOwnedHyperCarCountRequirement)
            {
                return TranslationMgr.GetString("STR_CLASS_HYPERCAR");
            }
            if (_req is TotalOwnedOffRoadCarCountRequirement)
            {
                return TranslationMgr.GetString("STR_CLASS_OFFROAD");
            }

            if (_req is TotalOwnedCarCountRequirement)
            {
                return TranslationMgr.GetString("STR_CLASS_ALL");
            }
            if (_req is OwnSpecificCarRequirement)
            {
                return TranslationMgr.GetString("STR_REQUIRED_CAR");
            }
            return string.Empty;

        }
    }
}
