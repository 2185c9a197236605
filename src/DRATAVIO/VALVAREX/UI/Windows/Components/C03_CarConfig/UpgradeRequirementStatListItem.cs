/*
 * Shows one upgrade requirement as a card, either a car blueprint card or an upgrade-point card
 * for brake, control or power, with a have/need counter and a fulfilled state. The owning list
 * calls SetRequirement, which stores the requirement, wallet and car id. It then runs RefreshUI to
 * pick the card, the wallet currency and the greyed or coloured look, and DoTranslateImpl to fill
 * the localized labels. Translation also runs on enable and reads the stored requirement, so the
 * name labels stay unset until SetRequirement has run once.
 */
using System;
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUpgrade;
using DRATAVIO.VALVAREX.SaveGame.Data;
using GameLibrary.Core.UI.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DRATAVIO.VALVAREX.UI.Windows.Components.C03_CarConfig
{
	/// <summary>
	/// The upgrade stat list uses instances both as fixed editor children and as instantiated
	/// prefabs, and all shown state comes from the last SetRequirement call.
	/// </summary>
	public class UpgradeRequirementStatListItem : LocalizableMonoBehaviour
	{
		#region Editor properties

		[Header("Card Upgrade")]

		// ---- Upgrade Params ----

		public GameObject UpgradeCardGO;

		public TMP_Text UpgradeTitleLabel;
		public TMP_Text UpgradeNameLabel;
		public TMP_Text UpgradeIcon;

		/// <summary>
		/// ShowUpgrade puts one of these three sprites on UpgradeSprite, chosen by the requirement
		/// type.
		/// </summary>
		public Sprite BrakeSprite;
		public Sprite ControlSprite;
		public Sprite PowerSprite;

		public Image UpgradeBackground;
		public Image UpgradeSprite;

		[Header("Card Blueprint")]

		public AvailableCars AvailableCars;

		public AvailableCarClasses CarClasses;

		// ---- Car Blueprint ----

		public GameObject BlueprintCardGO;

		public TMP_Text BlueprintTitleLabel;
		public TMP_Text BlueprintCarNameLabel;

		public Image BlueprintBackground;
		public Image BlueprintCarSprite;
		public Image BlueprintCarTypeIcon;

		[Header("Counter")]
		
		public TMP_Text CounterLabel;
		
		// ---- Global ----
		public Image NotFullFilledImage;
		/// <summary>
		/// Unlike NotFullFilledImage, this image is used without a null check in RefreshUI.
		/// </summary>
		public Image FullFilledImage;

		/// <summary>
		/// When unset, RefreshUI leaves both card materials untouched, so an unmet requirement is
		/// not greyed out.
		/// </summary>
		public Material BlackAndWhiteMaterial;

		#endregion

		#region Properties

		// ------ Private ------
		private Requirement				m_requirement;
		private VALVAREXWallet			m_theWallet;
		private CarType					m_carId;

		#endregion

		#region LocalizableMonoBehaviour

		protected override bool AutoTranslateOnEnable { get { return true; } }

		protected override void DoTranslateImpl()
		{
			if (UpgradeTitleLabel != null)
			{
				UpgradeTitleLabel.text = TranslationMgr.GetString("STR_UPGRADE_POINTS");
			}

			if (BlueprintTitleLabel != null)
			{
				BlueprintTitleLabel.text = TranslationMgr.GetString("STR_CAR_BLUEPRINTS");
			}

			// The automatic translation on enable can run before any requirement is set; only the
			// title labels are filled then.
			if (m_requirement != null)
			{
				if (BlueprintCarNameLabel != null)
				{
					switch (m_requirement.RequirementType)
					{
						case CarUpgradeParameterType.BLUEPRINT:
							BlueprintCarNameLabel.text = CarInfo.GetDisplayName(m_carId);
							break;
						default:
							break;
					}
				}

				if (UpgradeNameLabel != null)
				{
					switch (m_requirement.RequirementType)
					{
						case CarUpgradeParameterType.NEED_POWER_UPGRADE_POINT:
							UpgradeNameLabel.text = TranslationMgr.GetString("STR_POWER");
							break;
						case CarUpgradeParameterType.NEED_BRAKE_UPGRADE_POINT:
							UpgradeNameLabel.text = TranslationMgr.GetString("STR_BRAKES");
							break;
						case CarUpgradeParameterType.NEED_CONTROL_UPGRADE_POINT:
							UpgradeNameLabel.text = TranslationMgr.GetString("STR_CONTROL");
							break;
						default:
							// Unlisted types show their raw enum name. For example, a BLUEPRINT
							// requirement writes "BLUEPRINT" here, though its upgrade card is
							// hidden by ShowBlueprint.
							UpgradeNameLabel.text = Enum.GetName(typeof(CarUpgradeParameterType), m_requirement.RequirementType);
							break;
					}
				}
			}
		}

		#endregion

		#region IUpgradeRequirementStatListItem

		// Method for the UpgradeStatListItem to set the Requirement with all the details
		public void SetRequirement(Requirement _requirement, VALVAREXWallet _theWallet, CarType _carId)
		{
			m_requirement = _requirement;
			m_theWallet = _theWallet;
			m_carId = _carId;

			// RefreshUI reads both the requirement and the wallet, so it must run after the three
			// fields are assigned.
			RefreshUI();

			// With no translation manager, the labels are left for a later translation pass, such
			// as the automatic one on enable.
			if (TranslationMgr != null)
			{
				DoTranslateImpl();
			}
		}

		#endregion

		#region Private methods

		private void RefreshUI()
		{
			// Preparing data
			var key = string.Empty;
			// Each handled type sets the wallet currency name and shows its card; any other type
			// leaves the key empty and toggles neither card.
			switch(m_requirement.RequirementType)
			{
				case CarUpgradeParameterType.BLUEPRINT:
					key = VALVAREXWallet.GetBlueprintCurrencyName(m_carId);

					ShowBlueprint();
					
					break;
				case CarUpgradeParameterType.NEED_BRAKE_UPGRADE_POINT:
					key = "Upgrade Point Brake";
					
					ShowUpgrade();

					break;
				case CarUpgradeParameterType.NEED_CONTROL_UPGRADE_POINT:
					key = "Upgrade Point Handling";
					
					ShowUpgrade();

					break;
				case CarUpgradeParameterType.NEED_POWER_UPGRADE_POINT:
					key = "Upgrade Point Power";
					
					ShowUpgrade();

					break;
				default:
					break;
			}
			
			// Counter
			CounterLabel.text = string.Format("{0}/{1}", m_theWallet.GetQuantityOfCurrency(key), m_requirement.Quantity);
			// The same key and quantity decide the fulfilled state, so the counter and the images
			// always agree; 3 held against 5 gives false.
			var validRequirement = m_theWallet.HasOfCurrencyAtLeast(key, (uint)m_requirement.Quantity);
			
			// Global
			if (NotFullFilledImage != null)
			{
				NotFullFilledImage.gameObject.SetActive(!validRequirement);
			}
			
			FullFilledImage.gameObject.SetActive(validRequirement);

			if (BlackAndWhiteMaterial != null)
			{
				// Both cards get a material whichever one is visible, so switching cards later
				// never shows a stale look; null returns the Image to its default material.
				UpgradeBackground.material = validRequirement ? null : BlackAndWhiteMaterial;

				// The chained assignment gives the blueprint background and the car sprite the
				// same material.
				BlueprintBackground.material = BlueprintCarSprite.material = validRequirement ? null : BlackAndWhiteMaterial;
			}
		}

		private void ShowBlueprint()
		{
			// The two cards are exclusive; ShowUpgrade sets the opposite pair.
			UpgradeCardGO.SetActive(false);
			BlueprintCardGO.SetActive(true);

			BlueprintCarSprite.sprite = AvailableCars.GetSprite4CarType(m_carId);
		    
			if (BlueprintCarTypeIcon != null)
		    {
				// The tweaks addon is fetched on every call. If it is missing or of another type,
				// `as` yields null and the class icon keeps its previous sprite.
				var tweaks = GameLibrary.Core.Utils.Singleton<GameLibrary.Core.App.GameApp>.Instance.GetAddon<GameLibrary.Core.Addons.Interfaces.IBackendAddon>(GameLibrary.Gameplay.Tweaks.Addons.TweaksBackendAddon.ADDON_TOKEN) as GameLibrary.Gameplay.Tweaks.Addons.TweaksBackendAddon;
				if(tweaks != null)
				{
					// Assumes the addon's data is the game's own tweaks data; the cast throws
					// otherwise.
					var tweaksData = (VALVAREXTweaksData)tweaks.Data;

					var classType	= tweaksData.GetCarClassFromCarId(m_carId);

					BlueprintCarTypeIcon.sprite = CarClasses.GetSprite4CarClassType(classType);
				}
		    }
		}
		
		private void ShowUpgrade()
		{
			UpgradeCardGO.SetActive(true);
			BlueprintCardGO.SetActive(false);

			if (UpgradeIcon != null)
			{
				UpgradeIcon.text = GetStatIcon();
			}

			// There is no default branch, so any other type would keep the previous sprite;
			// RefreshUI calls this only for the three point types.
			switch (m_requirement.RequirementType)
			{
				case CarUpgradeParameterType.NEED_BRAKE_UPGRADE_POINT:
					UpgradeSprite.sprite = BrakeSprite;

					break;
				case CarUpgradeParameterType.NEED_CONTROL_UPGRADE_POINT:
					UpgradeSprite.sprite = ControlSprite;
					
					break;
				case CarUpgradeParameterType.NEED_POWER_UPGRADE_POINT:
					UpgradeSprite.sprite = PowerSprite;

					break;
			}
		}
		
		/// <summary>	Gets the stat icon that corresponds with the item Upgrade Type. </summary>
		/// <returns>	The stat icon. </returns>
		string GetStatIcon()
		{
			// Gives the glyph text for the upgrade icon label, and "?" for any type without one.
			switch (m_requirement.RequirementType)
			{
				case CarUpgradeParameterType.NEED_POWER_UPGRADE_POINT:
					return "G";
				case CarUpgradeParameterType.NEED_BRAKE_UPGRADE_POINT:
					return "F";
				case CarUpgradeParameterType.NEED_CONTROL_UPGRADE_POINT:
					return "H";
			}

			return "?";
		}

		#endregion
	}
}
