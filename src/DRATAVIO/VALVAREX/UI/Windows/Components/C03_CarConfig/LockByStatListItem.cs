/*
 * Shows one upgrade requirement as a row: a stat icon, the stat's name, the required level and a
 * fulfilled or unfulfilled marker checked against the wallet and car. SetRequirement stores the
 * requirement with its context, refreshes the row and retranslates when a translation manager is
 * present. Translation also runs automatically on enable.
 */
using GameLibrary.Core.UI.Localization;
using GameLibrary.Core.UI.Windows.Components.Localization;

namespace DRATAVIO.VALVAREX.UI.Windows.Components.C03_CarConfig
{
    //--------------------------------------
    // Classes
    //--------------------------------------
    ///<summary>
    /// LockByStatListItem.
    /// </summary>
    using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
    using DRATAVIO.VALVAREX.Gameplay.Tweaks;
    using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUpgrade;
    using DRATAVIO.VALVAREX.SaveGame.Data;
    using GameLibrary.Core.App;
    using GameLibrary.Core.UI.Components.Localization;
    using GameLibrary.Gameplay.Tweaks.Addons;
    using UnityEngine;

    public class LockByStatListItem : LocalizableMonoBehaviour
    {
        #region Public Attributes
        public TMPro.TMP_Text StatIcon;
        public TMPro.TMP_Text StatNameLabel;
        public TMPro.TMP_Text LevelLabel;
        public TMPro.TMP_Text CurrentLevelLabel;
        public GameObject IsFullFilledGO;
        public GameObject IsNotFullFilledGO;
        #endregion Public Attributes

        #region Private Attributes
        /// <summary>
        /// Null until SetRequirement is called; DoTranslateImpl checks it because translation can
        /// run on enable first.
        /// </summary>
        private Requirement m_requirement = null;

        private VALVAREXWallet m_theWallet = null;
        private CarData m_carData = null;
        #endregion Private Attributes

        #region LocalizableMonoBehaviour implementation
        /// <summary>
        /// Translates whenever the object is enabled, which can happen before any requirement is
        /// assigned.
        /// </summary>
        protected override bool AutoTranslateOnEnable { get { return true; } }
        protected override void DoTranslateImpl()
        {
            LevelLabel.text = TranslationMgr.GetString("STR_LEVEL");

            if ( m_requirement != null )
            {
                StatNameLabel.text = GetStatName();
            }
        }
        #endregion LocalizableMonoBehaviour implementation

        #region Public API
        public void SetRequirement( Requirement _requirement, VALVAREXWallet _theWallet, CarData _carData )
        {
            m_requirement = _requirement;
            m_theWallet = _theWallet;
            m_carData = _carData;

            // Refreshes before translating, so the level and markers are set even when no
            // translation manager exists yet.
            RefreshUI();

            // Displays datas from previously assigned Requirement.
            if (TranslationMgr != null)
            {
                DoTranslateImpl();
            }
        }
        #endregion Public API

        #region private methods
        private void RefreshUI()
        {
            // StatIcon and IsNotFullFilledGO are optional and checked for null; the other labels
            // and IsFullFilledGO must be assigned.
            if ( StatIcon != null )
            {
                StatIcon.text = GetStatIcon();
            }
            CurrentLevelLabel.text = GetValue();
            // Checked against the wallet and car given to SetRequirement, with the same false flag
            // the config window uses for its upgrade checks.
            bool isFullFilled = m_requirement.IsFullFilled( m_theWallet, m_carData, false );
            IsFullFilledGO.SetActive( isFullFilled );
            if (IsNotFullFilledGO != null)
            {
                IsNotFullFilledGO.SetActive( !isFullFilled );
            }
        }



        /// <summary>
        /// Without a translation manager, the key itself is returned. Requirement types other than
        /// the three stat levels fall back to their enum name.
        /// </summary>
        private string GetStatName()
        {
            switch( m_requirement.RequirementType )
            {
                case CarUpgradeParameterType.NEEDED_POWER_LEVEL_AT:     return TranslationMgr != null ? TranslationMgr.GetString("STR_POWER") : "STR_POWER";
                case CarUpgradeParameterType.NEEDED_BRAKE_LEVEL_AT:     return TranslationMgr != null ? TranslationMgr.GetString("STR_BRAKES") : "STR_BRAKES";
                case CarUpgradeParameterType.NEEDED_CONTROL_LEVEL_AT:   return TranslationMgr != null ? TranslationMgr.GetString("STR_CONTROL") : "STR_CONTROL";
            }
            return System.Enum.GetName( typeof(CarUpgradeParameterType), m_requirement.RequirementType );
        }



        /// <summary>
        /// Each of the three stat requirement types has its own glyph; any other type shows "?".
        /// </summary>
        private string GetStatIcon()
        {
            switch( m_requirement.RequirementType )
            {
                case CarUpgradeParameterType.NEEDED_POWER_LEVEL_AT:     return "G";
                case CarUpgradeParameterType.NEEDED_BRAKE_LEVEL_AT:     return "F";
                case CarUpgradeParameterType.NEEDED_CONTROL_LEVEL_AT:   return "H";
            }
            return "?";
        }



        private string GetValue()
        {
            TweaksBackendAddon tweakAddon = GameLibrary.Core.Utils.Singleton<GameApp>.Instance.GetAddon<GameLibrary.Core.Addons.Interfaces.IBackendAddon>(TweaksBackendAddon.ADDON_TOKEN) as TweaksBackendAddon;
            int statLevel = 1;
            if (tweakAddon != null)
            {
                VALVAREXTweaksData tweakData = tweakAddon.Data as VALVAREXTweaksData;
                
                switch( m_requirement.RequirementType )
                {
                    case CarUpgradeParameterType.NEEDED_POWER_LEVEL_AT: statLevel += tweakData.GetMaxCarStat( m_carData.CarType, UpgradeType.POWER ); break;
                    case CarUpgradeParameterType.NEEDED_BRAKE_LEVEL_AT: statLevel += tweakData.GetMaxCarStat( m_carData.CarType, UpgradeType.BRAKE ); break;
                    case CarUpgradeParameterType.NEEDED_CONTROL_LEVEL_AT: statLevel += tweakData.GetMaxCarStat( m_carData.CarType, UpgradeType.HANDLING ); break;
                }
            }

            // Shows the requirement's Quantity plus one, so a Quantity of 4 displays as 5.
            return (m_requirement.Quantity +1).ToString();
        }
        #endregion private methods
    }
}
