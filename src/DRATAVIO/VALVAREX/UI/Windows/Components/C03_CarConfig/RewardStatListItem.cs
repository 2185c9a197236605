/*
 * Shows one reward row, either as a rank increase or as a stat. SetRank hides the stat section,
 * shows the rank section and writes the increment. SetStat stores the upgrade type and
 * retranslates so the name follows it, without changing which section is visible.
 */
using GameLibrary.Core.UI.Windows.Components.Localization;

namespace DRATAVIO.VALVAREX.UI.Windows.Components.C03_CarConfig
{
    //--------------------------------------
    // Classes
    //--------------------------------------
    ///<summary>
    /// RewardStatListItem.
    /// </summary>
    using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
    using GameLibrary.Core.App;
    using GameLibrary.Core.UI.Components.Localization;
    using GameLibrary.Core.UI.Localization;
    using UnityEngine;

    public class RewardStatListItem : LocalizableMonoBehaviour
    {
        #region Public Attributes
        [Header("Stat")]
        public GameObject StatGO;
        public TMPro.TMP_Text StatIcon;
        public TMPro.TMP_Text StatNameLabel;
        public TMPro.TMP_Text StatLevelLabel;
        public TMPro.TMP_Text StatLevelValueLabel;

        [Header("Rank")]
        public GameObject RankGO;
        public TMPro.TMP_Text RankTitleLabel;
        public TMPro.TMP_Text RankValueLabel;
        #endregion Public Attributes

        #region Private Attributes
        /// <summary>
        /// Defaults to the enum's zero value until SetStat is called, and GetStatName uses it on
        /// every translation.
        /// </summary>
        private UpgradeType m_type;
        #endregion Private Attributes

        #region LocalizableMonoBehaviour implementation
        protected override bool AutoTranslateOnEnable { get { return true; } }
        protected override void DoTranslateImpl()
        {
            StatLevelLabel.text = TranslationMgr.GetString("STR_LEVEL");
            RankTitleLabel.text = TranslationMgr.GetString("STR_RANK");

            StatNameLabel.text = GetStatName();
        }
        #endregion LocalizableMonoBehaviour implementation

        #region Public API
        /// <summary>
        /// Writes the increment as given, so 2 shows "2".
        /// </summary>
        public void SetRank( int _increment )
        {
            StatGO.SetActive(false);
            RankGO.SetActive(true);
            RankValueLabel.text = _increment.ToString();
        }



        /// <summary>
        /// The retranslate is skipped while TranslationMgr is null; the name then appears on the
        /// next translation, including the automatic one on enable.
        /// </summary>
        public void SetStat( UpgradeType _type )
        {
            m_type = _type;

            // Displays datas from previously assigned stat.
            if (TranslationMgr != null)
            {
                DoTranslateImpl();
            }
        }
        #endregion Public API

        #region Private API
        /// <summary>
        /// With no translation manager, or an upgrade type outside power, brake and handling, the
        /// name falls back to the enum member's name.
        /// </summary>
        private string GetStatName()
        {
            if ( TranslationMgr != null )
            {
                switch( m_type )
                {
                    case UpgradeType.POWER:    return TranslationMgr.GetString("STR_POWER");
                    case UpgradeType.BRAKE:    return TranslationMgr.GetString("STR_BRAKES");
                    case UpgradeType.HANDLING: return TranslationMgr.GetString("STR_CONTROL");
                }
            }

            return System.Enum.GetName( typeof(UpgradeType), m_type );
        }
        #endregion Private API
    }
}
