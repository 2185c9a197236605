/*
 * Runs the popup that freezes play during the action phase: showing it pauses game time and mutes
 * car and gameplay sound, hiding it resumes time and unmutes. An asset flag can make it go
 * straight on to the rewards window. OnInitialize caches the tweak data, the current user's wallet
 * and slot, and the car data of that slot. Translation and the upgrade markers read those caches,
 * so they need OnInitialize to have run first. For power, handling and brakes the window shows the
 * next level or a max-level text, and a marker that is visible only when that level's requirements
 * are fulfilled. The markers refresh on every translation and whenever the wallet raises its
 * currency-change event, which is subscribed in OnInitialize and removed in OnTerminate.
 */
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.OnLine.Time.Addons;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Core.UI.Windows.Controller;
using GameLibrary.Core.Utils;
using GameLibrary.Core.App;
using GameLibrary.Core.SaveGame.Data;
using DRATAVIO.VALVAREX.Audio.ManagerAudio;
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUpgrade;
using DRATAVIO.VALVAREX.SaveGame.Data;
using TMPro;
using UnityEngine;
using GameLibrary.Core.UI.Addons;
using GameLibrary.Gameplay.Tweaks.Addons;
using GameLibrary.Core.Addons.Interfaces;
using UnityEngine.UI;
using GameLibrary.Core.SaveGame;

namespace DRATAVIO.VALVAREX.UI.Windows
{
	/// <summary>
	/// Asset settings for this popup; OnShow reads AutoOpenRewards to decide whether to chain
	/// straight into the rewards window.
	/// </summary>
	[CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/UI/Window Configuration/B04 Action Phase Pause")]
	public class B04_ActionPhasePauseWindowViewConfiguration : WindowConfiguration
	{
		public bool AutoOpenRewards;
	}

	public class B04_ActionPhasePauseWindowViewController : PopupWindowViewController
	{
		[Header("Car Info")]

		public AvailableCarClasses CarClasses;
		public AvailableCars       Cars;

		public Image CarClassIcon;
        public Image CarSprite;

		[Header("Upgrade")]

		public TMP_Text   UpgradeablePowerLevelLabel;
		public GameObject UpgradeablePowerGO;

		public TMP_Text   UpgradeableControlLevelLabel;
		public GameObject UpgradeableControlGO;

		public TMP_Text   UpgradeableBrakeLevelLabel;
		public GameObject UpgradeableBrakeGO;

		[Header("Localization")]

		public TMP_Text PauseTitleLabel;
		public TMP_Text RewardButtonLabel;
		public TMP_Text GarageButtonLabel;
		public TMP_Text ContinueButtonLabel;
		public TMP_Text UpgradePowerLabel;
		public TMP_Text UpgradeControlLabel;
		public TMP_Text UpgradeBrakesLabel;

		/// <summary>
		/// OnInitialize fills these once; OnTerminate clears only m_theSlot and m_theWallet, while
		/// m_carData and m_tweakData keep their last values.
		/// </summary>
		private TimeManagerBackendAddon    m_timeAddon;
		private VALVAREXTweaksData         m_tweakData;
		private CarData                    m_carData;
		private VALVAREXSlot               m_theSlot;
		private VALVAREXWallet             m_theWallet;
		
		//--------------------------------------------------------------------------
		
		#region AWindowViewController Implementation
		
		//--------------------------------------------------------------------------
		
		protected override void DoTranslateImpl ()
		{
			base.DoTranslateImpl();

			// The class icon is resolved in two steps: the car type is mapped to its class through
			// tweak data, then the class is mapped to a sprite.
			CarClassIcon.sprite = CarClasses.GetSprite4CarClassType(m_tweakData.GetCarClassFromCarId(m_carData.CarType));
            CarSprite.sprite = Cars.GetCarInfo4CarType(m_carData.CarType).CarSprite;

			PauseTitleLabel.text       = TranslationMgr.GetString("STR_PAUSE_HEADER");
			RewardButtonLabel.text     = TranslationMgr.GetString("STR_FREE_ROAM_BUTTON");
			GarageButtonLabel.text     = TranslationMgr.GetString("STR_RETURN_TO_GARAGE");
			ContinueButtonLabel.text   = TranslationMgr.GetString("STR_RESUME");
			UpgradePowerLabel.text     = TranslationMgr.GetString(CarUpgradeRequirement.GetStatName(UpgradeType.POWER));
			UpgradeControlLabel.text   = TranslationMgr.GetString(CarUpgradeRequirement.GetStatName(UpgradeType.HANDLING));
			UpgradeBrakesLabel.text    = TranslationMgr.GetString(CarUpgradeRequirement.GetStatName(UpgradeType.BRAKE));
			
			// The handler ignores its argument, so an empty name simply forces the three upgrade
			// markers to refresh alongside the new translations.
			OnCurrencyChangeEventHandler(string.Empty);
		}
		
		//--------------------------------------------------------------------------
		
		protected internal override void OnInitialize()
		{
			base.OnInitialize();
			
			m_timeAddon = (TimeManagerBackendAddon)Singleton<GameApp>.Instance.GetAddon<IBackendAddon>(TimeManagerBackendAddon.ADDON_TOKEN);
			
			var app       = Singleton<GameApp>.Instance;
			var tweaksAdn = (TweaksBackendAddon)app.GetAddon<IBackendAddon>(TweaksBackendAddon.ADDON_TOKEN);
			m_tweakData   = (VALVAREXTweaksData)tweaksAdn.Data;
			var userData  = app.UserMgr.GetCurrentUser;
			
			m_theWallet = (VALVAREXWallet) userData.Wallet;
			if (m_theWallet != null) {
				// Paired with RemoveListener in OnTerminate; the wallet's event holds a delegate
				// to this controller until that removal runs.
				m_theWallet.OnCurrencyChangeEvent.AddListener(OnCurrencyChangeEventHandler);
			}
			
			m_theSlot = userData.GetCurrentSlot<VALVAREXSlot>();
			// Captured once, so the markers keep reading this CarData object for the life of the
			// window.
			m_carData = m_theSlot.CurrentCarData;
		}
		
		//--------------------------------------------------------------------------
		
		protected internal override void OnTerminate()
		{
			m_theSlot = null;
			if (m_theWallet != null) {
				m_theWallet.OnCurrencyChangeEvent.RemoveListener(OnCurrencyChangeEventHandler);
				m_theWallet = null;
			}
			base.OnTerminate();
		}
		
		//--------------------------------------------------------------------------
		
		protected internal override void OnShow()
		{
			base.OnShow();
			
			// Checking IsPaused first avoids pausing a game that is already paused; OnHide mirrors
			// this by resuming only while paused.
			if (m_timeAddon != null && !m_timeAddon.IsPaused) {
				m_timeAddon.PauseGame();
			}
			
			ManagerAudio audioManager = Singleton<ManagerAudio>.Instance;
			if (audioManager != null) {
				audioManager.MuteCarFx();
				audioManager.MuteGameplayFx();
			}
			
			// With AutoOpenRewards set, a rewards configuration is created at runtime with
			// RewardShowFreeRoam enabled and handed to the window manager; if the UI addon is
			// absent, nothing happens.
			if (Configuration != null) {
				var configuration = (B04_ActionPhasePauseWindowViewConfiguration)Configuration;
				if (configuration != null && configuration.AutoOpenRewards) {
					var windowAddon = Singleton<GameApp>.Instance.GetAddon<IBackendAddon>(UIBackendAddon.ADDON_TOKEN) as UIBackendAddon;
					if (windowAddon != null) {
						var  rwdConfig = ScriptableObject.CreateInstance<B01_RewardsWindowViewConfiguration>();
						rwdConfig.RewardShowFreeRoam = true;
						
						windowAddon.WindowManager.NavigateTo(WindowId.B01_Rewards, rwdConfig, false, NavigationActionPriority.ExecuteIfReady);
					}
				}
			}
		}
		
		//--------------------------------------------------------------------------
		
		protected internal override void OnHide()
		{
			if (m_timeAddon != null && m_timeAddon.IsPaused) {
				m_timeAddon.ResumeGame(false);
			}

			ManagerAudio audioManager = Singleton<ManagerAudio>.Instance;
			if (audioManager != null) {
				audioManager.UnMuteCarFx();
				audioManager.UnMuteFx();
			}
			
			base.OnHide();
		}
		
		//--------------------------------------------------------------------------
		
		#endregion
		
		//--------------------------------------------------------------------------
		
		#region UI Behaviour
		
		//--------------------------------------------------------------------------
		
		private void OnCurrencyChangeEventHandler (string _currencyName)
		{
			// Each stat's stored upgrade level is passed as the level to show next; for example, a
			// stored power level of 2 shows the translated level word followed by 3.
			UpdateCarUpgradeable(UpgradeablePowerGO, UpgradeablePowerLevelLabel, UpgradeType.POWER, m_carData.SpeedUpdadeLevel.StoredValue);
			UpdateCarUpgradeable(UpgradeableControlGO, UpgradeableControlLevelLabel, UpgradeType.HANDLING, m_carData.HandlingUpgradeLevel.StoredValue);
			UpdateCarUpgradeable(UpgradeableBrakeGO, UpgradeableBrakeLevelLabel, UpgradeType.BRAKE, m_carData.BrakeUpgradeLevel.StoredValue);
		}
		
		//--------------------------------------------------------------------------
		
		private void UpdateCarUpgradeable (GameObject _go, TMP_Text _label, UpgradeType _upgrade, int _nextLevel)
		{
			// A stored level equal to the car's max stat switches to the max-level text; with a
			// max of 5, a stored 5 shows that text and a stored 4 shows the level word plus 5.
			if (_nextLevel == m_tweakData.GetMaxCarStat(m_carData.CarType, _upgrade))
			{
				_label.text = TranslationMgr.GetString("STR_MAX_LEVEL");
			}
			else
			{
				_label.text = string.Format("{0} {1}", TranslationMgr.GetString("STR_LEVEL"), (_nextLevel + 1));
			}

			// Requirements are looked up for the stored level; with none in tweak data the marker
			// is hidden, otherwise it is shown only when the wallet and car data fulfil them.
			UpgradeLevel up = m_tweakData.GetUpgradeRequisitesForStatAndLevel(m_carData.CarType, _upgrade, _nextLevel);
			if (up != null) {
				_go.SetActive(up.IsFullFilled(m_theWallet, m_carData, false));
			}
			else {
				_go.SetActive(false);
			}
		}
		
		//--------------------------------------------------------------------------
		
		#endregion
    }
}
