/*
 * Shows a car class's description and icon on a localizable panel. Configure stores the sprite and
 * class, then translates immediately if a translation manager exists, because translation on
 * enable is turned off.
 */
namespace DRATAVIO.VALVAREX
{
    using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
    using GameLibrary.Core.UI.Localization;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    public class CarInfoPanelController : LocalizableMonoBehaviour
    {
        public TMP_Text textInfo;
        public Image carTypeIcon;

        private CarClassType m_carClassId;

        /// <summary>
        /// Returning false keeps the panel from translating on enable, so the text is only filled
        /// in through Configure, where the class is already known.
        /// </summary>
        protected override bool AutoTranslateOnEnable
        {
            get { return false; }
        }

        protected override void DoTranslateImpl()
        {
            // The token is built from the enum member's name, so a member named X gives
            // "STR_CLASS_X_DESC".
            string descriptionToken = string.Format("STR_CLASS_{0}_DESC", System.Enum.GetName(typeof(CarClassType), m_carClassId));
            textInfo.text = TranslationMgr.GetString(descriptionToken);
        }

        public void Configure(Sprite carIcon, CarClassType carClassId)
        {
            carTypeIcon.sprite = carIcon;
            m_carClassId = carClassId;

            // When no translation manager exists, the sprite and class are still stored but the
            // text is left as it was.
            if (TranslationMgr != null)
            {
                DoTranslateImpl();
            }
        }
    }
}
