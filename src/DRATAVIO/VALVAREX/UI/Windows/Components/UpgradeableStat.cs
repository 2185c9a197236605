/*
 * Shows the level of one car stat (power, brakes or handling) for the current car, and whether its
 * next upgrade can be paid for. OnEnable gathers the window manager, tweaks data, wallet, slot and
 * current car, subscribes to wallet currency changes and calls GrabUpgradeData. GrabUpgradeData
 * fills in the level label and icon, switches between the level and max-level groups, and picks
 * one of two upgrade buttons. A click hands these references to the garage configuration and opens
 * the upgrade window. A completed purchase or a relevant currency change refreshes the row, and
 * OnDisable drops all references and listeners.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.SaveGame.Data;
using GameLibrary.Core.UI.Addons;
using GameLibrary.Core.UI.Localization;
using GameLibrary.Core.UI.Windows.Controller;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Core.Utils;
using GameLibrary.Gameplay.Tweaks.Addons;

using TMPro;

using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUpgrade;
using DRATAVIO.VALVAREX.SaveGame.Data;

namespace DRATAVIO.VALVAREX.UI.Windows.Components
{
	public class UpgradeableStat : LocalizableMonoBehaviour
	{
		/// <summary>
		/// This also picks the sprite, at index enum value minus one, and which level field is read
		/// from the car data.
		/// </summary>
		public UpgradeType UpgradeType;

		/// <summary>
		/// This window is opened by the upgrade button with ShowUpgradeWindowConfiguration. When
		/// that configuration is a garage configuration, it is first filled with this row's data.
		/// </summary>
		public WindowId ShowUpgradeWindowId;
		public WindowConfiguration ShowUpgradeWindowConfiguration;

		[Header("Common")]
		public TMP_Text HeaderTitleLabel;

		[Header("Level")]
		public GameObject GroupLevelGo;
		public TMP_Text HeaderLevelLabel;
		public TMP_Text HeaderCurrentLevelLabel;

		[Header("Max level")]
		public GameObject GroupMaxGo;
		public TMP_Text HeaderMaxLevelLabel;

		[Header("Images")]
		public Image UpgradeTypeImage;
		public Sprite[] UpgradeSprites;

		[Header("Buttons")]
		public GameObject UpgradeButton;
		public TMP_Text UpgradeButtonLabel;
		public GameObject CanUpgradeButton;
		public TMP_Text CanUpgradeButtonLabel;

		private WindowManager m_windowMgr;
		private VALVAREXTweaksData m_tweaksData;
		private VALVAREXSlot m_theSlot;
		private VALVAREXWallet m_theWallet;
		private CarData m_currentCarData;
		private UpgradeLevel m_upgradeData;



		protected override bool AutoTranslateOnEnable
		{
			get
			{
				return(true);
			}
		}



		protected override void DoTranslateImpl()
		{
			// The title key is derived from the upgrade type, so each row shows its own stat name.
			HeaderTitleLabel.text = TranslationMgr.GetString(CarUpgradeRequirement.GetStatName(UpgradeType));
			HeaderLevelLabel.text = TranslationMgr.GetString("STR_LEVEL");
			HeaderMaxLevelLabel.text = TranslationMgr.GetString("STR_MAX_LEVEL");

			// Both buttons share one label text; only which of them is active differs.
			string translatedText = TranslationMgr.GetString("STR_UPGRADE_BUTTON");
			CanUpgradeButtonLabel.text = translatedText;
			UpgradeButtonLabel.text = translatedText;
		}



		protected override void OnEnable()
		{
			base.OnEnable();

			GameApp gameApp = Singleton<GameApp>.Instance;

			UIBackendAddon uiBackend = (UIBackendAddon)gameApp.GetAddon<IBackendAddon>(UIBackendAddon.ADDON_TOKEN);
			m_windowMgr = uiBackend.WindowManager;

			TweaksBackendAddon tweaksAddOn = (TweaksBackendAddon)gameApp.GetAddon<IBackendAddon>(TweaksBackendAddon.ADDON_TOKEN);
			m_tweaksData = (VALVAREXTweaksData)tweaksAddOn.Data;

			// The current car is read once per enable, so a car change while enabled is not picked
			// up until the next enable.
			UserData userData = gameApp.UserMgr.GetCurrentUser;

			m_theWallet = (VALVAREXWallet)userData.Wallet;
			// The listener is added here and removed in OnDisable, so each enable adds exactly one
			// listener.
			m_theWallet.OnCurrencyChangeEvent.AddListener(OnCurrencyChangeEventHandler);

			m_theSlot = userData.GetCurrentSlot<VALVAREXSlot>();
			m_currentCarData = m_theSlot.CurrentCarData;

			GrabUpgradeData();
		}



		protected override void OnDisable()
		{
			m_upgradeData = null;
			m_currentCarData = null;

			// Removing the wallet and upgrade listeners stops a disabled widget from refreshing on
			// currency changes or on a purchase of another row.
			M210_GarageWindowConfiguration wincfg = ShowUpgradeWindowConfiguration as M210_GarageWindowConfiguration;
			if(wincfg != null) wincfg.OnUpgradePurchasedEvent.RemoveListener(OnUpgradeCompletedEventHandler);
			if(m_theWallet != null)
			{
				m_theWallet.OnCurrencyChangeEvent.RemoveListener(OnCurrencyChangeEventHandler);
				m_theWallet = null;
			}
			m_theSlot = null;

			m_tweaksData = null;

			base.OnDisable();
		}



		private void OnCurrencyChangeEventHandler(string _currencyName)
		{
			// Hard and soft currency changes refresh every row. Upgrade point changes refresh only
			// the row for their stat, and blueprint changes only when they belong to the current
			// car. For example, a change to Upgrade Point Brake refreshes only the BRAKE row.
			if(_currencyName == "Hard" ||
			   _currencyName == "Soft" ||
			   (_currencyName == "Upgrade Point Brake" && UpgradeType == UpgradeType.BRAKE) ||
			   (_currencyName == "Upgrade Point Handling" && UpgradeType == UpgradeType.HANDLING) ||
			   (_currencyName == "Upgrade Point Power" && UpgradeType == UpgradeType.POWER) ||
			   _currencyName == VALVAREXWallet.GetBlueprintCurrencyName(m_currentCarData.CarType))
				GrabUpgradeData();
		}



		public void OnShowUpgradeClickHandler()
		{
			M210_GarageWindowConfiguration wincfg = ShowUpgradeWindowConfiguration as M210_GarageWindowConfiguration;
			if(wincfg != null)
			{
				// These are the same references this row uses, so the upgrade window works on the
				// same wallet, slot and car.
				wincfg.TweaksData = m_tweaksData;
				wincfg.TheSlot = m_theSlot;
				wincfg.TheWallet = m_theWallet;
				wincfg.CurrentCarData = m_currentCarData;
				wincfg.UpgradeType = UpgradeType;
				wincfg.UpgradeData = m_upgradeData;

				// The listener is added once per click, and removed when a purchase completes or
				// the widget is disabled.
				wincfg.OnUpgradePurchasedEvent.RemoveListener(OnUpgradeCompletedEventHandler);
				wincfg.OnUpgradePurchasedEvent.AddListener(OnUpgradeCompletedEventHandler);
			}

			// Navigation still happens when the configuration is not a garage configuration; it
			// just carries no row data or listener.
			m_windowMgr.NavigateTo(ShowUpgradeWindowId, ShowUpgradeWindowConfiguration);
		}



		public void OnUpgradeCompletedEventHandler()
		{
			M210_GarageWindowConfiguration wincfg = ShowUpgradeWindowConfiguration as M210_GarageWindowConfiguration;
			// The handler removes itself first, so each purchase refreshes the row once and the
			// next click subscribes again.
			if(wincfg != null) wincfg.OnUpgradePurchasedEvent.RemoveListener(OnUpgradeCompletedEventHandler);

			GrabUpgradeData();
		}


		private void GrabUpgradeData()
		{
			// The level stays 0 for any UpgradeType outside the three cases.
			int upgradeLevel = 0;
			switch(UpgradeType)
			{
			case UpgradeType.POWER:
				upgradeLevel = m_currentCarData.SpeedUpdadeLevel.StoredValue;
				break;
			case UpgradeType.BRAKE:
				upgradeLevel = m_currentCarData.BrakeUpgradeLevel.StoredValue;
				break;
			case UpgradeType.HANDLING:
				upgradeLevel = m_currentCarData.HandlingUpgradeLevel.StoredValue;
				break;
			}

			HeaderCurrentLevelLabel.text = GetCurrentValue();

			// Because of the minus one, UpgradeType value 1 uses element 0.
			UpgradeTypeImage.sprite = UpgradeSprites[(int)UpgradeType-1];

			// Below the tweaks maximum, the next level's requirements are loaded and checked. At
			// or above it, the max-level group replaces the level group and m_upgradeData is not
			// updated.
			if(upgradeLevel < m_tweaksData.GetMaxCarStat(m_currentCarData.CarType, UpgradeType))
			{
				GroupLevelGo.SetActive(true);
				GroupMaxGo.SetActive(false);

				m_upgradeData = m_tweaksData.GetUpgradeRequisitesForStatAndLevel(m_currentCarData.CarType, UpgradeType, upgradeLevel);

				bool bIsFullFilled = m_upgradeData.IsFullFilled(m_theWallet, m_currentCarData);

				// The plain upgrade button shows when the requirements are not met, and the
				// can-upgrade button when they are.
				UpgradeButton.SetActive(!bIsFullFilled);
				CanUpgradeButton.SetActive(bIsFullFilled);
			}
			else
			{
				GroupLevelGo.SetActive(false);
				GroupMaxGo.SetActive(true);
			}
		}


		/// <summary>
		/// Reads the level fields again and shows the stored level plus one, so a stored 0 shows as
		/// "1". Any other type shows "?".
		/// </summary>
		private string GetCurrentValue()
		{
			switch(UpgradeType)
			{
			case UpgradeType.POWER:
				return (m_currentCarData.SpeedUpdadeLevel.StoredValue+1).ToString();
			case UpgradeType.BRAKE:
				return (m_currentCarData.BrakeUpgradeLevel.StoredValue+1).ToString();
			case UpgradeType.HANDLING:
				return (m_currentCarData.HandlingUpgradeLevel.StoredValue+1).ToString();
			}
			return "?";
		}		
	}
}
