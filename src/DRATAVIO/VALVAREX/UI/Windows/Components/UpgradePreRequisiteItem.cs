/*
 * Shows one upgrade prerequisite, a required level in power, brakes or control. SetRequirement
 * stores the requirement together with the wallet and car data it is checked against. RefreshUI
 * then fills in the stat icon, name and required level, and switches the fulfilled and
 * not-fulfilled markers. Retranslation refreshes the level title, and once a requirement is set it
 * also refreshes the stat name.
 */
using UnityEngine;
using UnityEngine.UI;

using GameLibrary.Core.App;
using GameLibrary.Core.UI.Localization;
using GameLibrary.Core.Utils;
using GameLibrary.Gameplay.Tweaks.Addons;

using TMPro;

using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUpgrade;
using DRATAVIO.VALVAREX.SaveGame.Data;

namespace DRATAVIO.VALVAREX.UI.Windows.Components
{
	public class UpgradePreRequisiteItem : LocalizableMonoBehaviour
	{
		public Image StatIcon;
		public TMP_Text StatNameLabel;
		public TMP_Text LevelLabel;
		public TMP_Text CurrentLevelLabel;
		public GameObject IsFullFilledGO;
		public GameObject IsNotFullFilledGO;

		/// <summary>
		/// The array is indexed in enum order starting from NEEDED_POWER_LEVEL_AT; see GetStatIcon.
		/// </summary>
		public Sprite[] StatSprites;

		private Requirement m_requirement;
		private VALVAREXWallet m_theWallet;
		private CarData m_carData;



		protected override bool AutoTranslateOnEnable
		{
			get
			{
				return(true);
			}
		}



		protected override void DoTranslateImpl()
		{
			LevelLabel.text = TranslationMgr.GetString("STR_LEVEL");
			if(m_requirement != null)
				StatNameLabel.text = GetStatName();
		}


		public void SetRequirement(Requirement _requirement, VALVAREXWallet _theWallet, CarData _carData)
		{
			m_requirement = _requirement;
			m_theWallet = _theWallet;
			m_carData = _carData;

			RefreshUI();
		}



		private void RefreshUI()
		{
			// StatIcon and IsNotFullFilledGO are optional; the other references are used without a
			// check.
			if(StatIcon != null)
				StatIcon.sprite = GetStatIcon();

			StatNameLabel.text = GetStatName();
			CurrentLevelLabel.text = GetValue();

			bool isFullFilled = m_requirement.IsFullFilled(m_theWallet, m_carData);
			IsFullFilledGO.SetActive(isFullFilled);

			if(IsNotFullFilledGO != null)
				IsNotFullFilledGO.SetActive(!isFullFilled);
		}



		private string GetStatName()
		{
			switch(m_requirement.RequirementType)
			{
			case CarUpgradeParameterType.NEEDED_POWER_LEVEL_AT:
				// When no translation manager is available, the raw key is shown instead.
				return(TranslationMgr != null ? TranslationMgr.GetString("STR_POWER") : "STR_POWER");
			case CarUpgradeParameterType.NEEDED_BRAKE_LEVEL_AT:
				return(TranslationMgr != null ? TranslationMgr.GetString("STR_BRAKES") : "STR_BRAKES");
			case CarUpgradeParameterType.NEEDED_CONTROL_LEVEL_AT:
				return(TranslationMgr != null ? TranslationMgr.GetString("STR_CONTROL") : "STR_CONTROL");
			}

			// Any other requirement type shows its enum member name untranslated.
			return(System.Enum.GetName(typeof(CarUpgradeParameterType), m_requirement.RequirementType));
		}



		private Sprite GetStatIcon()
		{
			// The enum difference gives a zero-based index: NEEDED_POWER_LEVEL_AT maps to element
			// 0, and the enum value after it maps to element 1.
			return StatSprites[m_requirement.RequirementType-CarUpgradeParameterType.NEEDED_POWER_LEVEL_AT];
		}



		private string GetValue()
		{
			// The level is shown one higher than the stored quantity, so a quantity of 2 shows as
			// 3. This matches the +1 that UpgradeableStat applies to current levels.
			return (m_requirement.Quantity+1).ToString();
		}
	}
}
