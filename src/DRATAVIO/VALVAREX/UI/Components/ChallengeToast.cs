/*
 * Shows one checkpoint challenge as a toast. SetChallenge caches the challenge and fills in its
 * recommended car class icon, its best time and its best possible soft and hard currency rewards.
 * DoTranslateImpl then builds the translated enter button and the titles from the challenge's
 * category. The start button passes the cached challenge to the challenges manager to load, but
 * only when no popup is open and the current window is AllowedWindow. Both manager properties look
 * up their addon again on every read.
 */
using UnityEngine;
using UnityEngine.UI;

using GameLibrary.Core.App;
using GameLibrary.Core.UI.Addons;
using GameLibrary.Core.UI.Localization;
using GameLibrary.Core.UI.Windows.Controller;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Core.Utils;
using GameLibrary.Gameplay.Challenges;
using GameLibrary.Gameplay.Challenges.Addons;

using TMPro;

using DRATAVIO.VALVAREX.Gameplay.Challenges;
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.UI.Windows;

namespace DRATAVIO.VALVAREX.UI.Components
{
	public class ChallengeToast : LocalizableMonoBehaviour
	{
		public AvailableCarClasses AvailableCarClasses;
		public TMP_Text RecordTimeLabel;
		public GameObject HCQuantityObject;
		public TMP_Text HCQuantityLabel;
		public GameObject SCQuantityObject;
		public TMP_Text SCQuantityLabel;
		public Image RecommendedClassIcon;
		public TMP_Text EnterButtonLabel;
		public TMP_Text MaxRewardTitleLabel;
		public TMP_Text RecordTitleLabel;

		/// <summary>
		/// A start click loads the challenge only while this window is current. It defaults to the
		/// HUD window.
		/// </summary>
		public WindowId AllowedWindow = WindowId.G000_HUD;

		private VALVAREX_CheckpointChallenge m_challenge;
		private string m_challengeCategoryLocalizedName;

		
		private ChallengesManager ChallengesMgr
		{
			get	{	return (Singleton<GameApp>.Instance.GetAddon<GameLibrary.Core.Addons.Interfaces.IBackendAddon>(ChallengesBackendAddon.ADDON_TOKEN) as ChallengesBackendAddon).ChallengesMgr;	}
		}



		private WindowManager WindowsMgr
		{
			get	{	return (Singleton<GameApp>.Instance.GetAddon<GameLibrary.Core.Addons.Interfaces.IBackendAddon>(UIBackendAddon.ADDON_TOKEN) as UIBackendAddon).WindowManager;	}
		}



		protected override bool AutoTranslateOnEnable
		{
			get
			{
				return(true);
			}
		}


		public void SetChallenge(Challenge _challenge)
		{
			// The challenge is kept for the start click and for later retranslation, which reads
			// its category name.
			m_challenge = _challenge as VALVAREX_CheckpointChallenge;
			RecommendedClassIcon.sprite = AvailableCarClasses.GetSprite4CarClassType(m_challenge.RecommendedCarType);

			RecordTimeLabel.text = ChallengeUIUtils.GetTimeLabel(m_challenge.VALVAREXCheckpointChallengeData.BestTime);

			VALVAREX_RewardSummary summary = m_challenge.BestPossibleRewardQuantitySummary();

		// Each call fills the label and object for one currency type from the same reward summary.
		ChallengeUIUtils.SetRewardQuantitySummary(summary.RewardsQuantity, ItemType.SOFT_CURRENCY, SCQuantityLabel, SCQuantityObject);
		ChallengeUIUtils.SetRewardQuantitySummary(summary.RewardsQuantity, ItemType.HARD_CURRENCY, HCQuantityLabel, HCQuantityObject);
		// Translation on enable may have run before the challenge was set.
		if (TranslationMgr != null) DoTranslateImpl();
	}

	public void OnStartClickEventHandler()
		{
			// Clicks are ignored while any popup is open or when a different window is current.
			if (WindowsMgr.CurrentPopup == null && WindowsMgr.CurrentWindow.WindowId == AllowedWindow)
			{
				ChallengesMgr.LoadChallenge(m_challenge);
			}
		}

		protected override void DoTranslateImpl()
		{
			// Translation on enable can run before SetChallenge; SetChallenge then fills the labels.
			if (m_challenge == null)
			{
				return;
			}

			// The key is the category name with a prefix, so a category named Drift looks up
			// STR_Drift. The button then reads the enter text, a space and that localized name.
			m_challengeCategoryLocalizedName = TranslationMgr.GetString("STR_" + m_challenge.ChallengeCategory.Name);
			EnterButtonLabel.text = TranslationMgr.GetString("STR_ENTER") + " " + m_challengeCategoryLocalizedName;
			RecordTitleLabel.text = TranslationMgr.GetString("STR_RECORD");
			MaxRewardTitleLabel.text = TranslationMgr.GetString("STR_MAX_REWARD");
		}
	}
}
