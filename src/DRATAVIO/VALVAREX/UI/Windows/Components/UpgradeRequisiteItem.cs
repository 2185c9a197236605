/*
 * Shows one upgrade cost, such as blueprints, upgrade points or currency, as a card plus a counter
 * of how much the wallet holds against the required quantity. SetRequirement maps the requirement
 * type twice: to an item type for the card, and to a wallet currency name for the counts. Both
 * switches therefore need to cover the same types. The card is created on the first call and
 * reused afterwards. The blueprint item type comes from tweaks data, which is fetched once and
 * cached.
 */
using UnityEngine;
using UnityEngine.UI;

using GameLibrary.Core.App;
using GameLibrary.Gameplay.Tweaks.Addons;

using TMPro;

using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUpgrade;
using DRATAVIO.VALVAREX.SaveGame.Data;

namespace DRATAVIO.VALVAREX.UI.Windows.Components
{
	public class UpgradeRequisiteItem : MonoBehaviour
	{
		public GameObject CardPrefab;
		public GameObject CardParentGo;

		[Header("Counter")]
		public Slider CounterSlider;
		public TMP_Text CounterLabel;
		public Image NotFullFilledImage;
		public Image FullFilledImage;
		public Color NoFullFilledColor;
		public Color FullFilledColor;
		public Image SliderColor;

		private CardItem m_card;
		private Requirement m_requirement;
		private CarType m_carId;
		private VALVAREXWallet m_theWallet;
		private VALVAREXTweaksData m_tweaksData;


		public void SetRequirement(Requirement _requirement, CarType _carId, VALVAREXWallet _theWallet)
		{
			m_requirement = _requirement;
			m_carId = _carId;
			m_theWallet = _theWallet;

			// Only the first call creates a card under CardParentGo. Later calls reconfigure the
			// same instance, so the row can be reused for another requirement.
			if (m_card == null)
			{
				GameObject go = Instantiate(CardPrefab);
				// Passing false keeps the prefab's local layout instead of its world position
				// under the new parent.
				go.transform.SetParent(CardParentGo.transform, false);
				m_card = go.GetComponent<CardItem>();
			}

			m_card.ConfigureCard(GetItemType4CarUpgradeParameterType(), (uint)m_requirement.Quantity, false, false);

			// The maximum is set before the value because a Slider clamps its value to its range.
			// A wallet holding 7 of 5 needed therefore shows 5/5, since the label reads the
			// clamped slider value.
			CounterSlider.maxValue = m_requirement.Quantity;

			string currencyName = GetCurrencyName4CarUpgradeParameterType();

			CounterSlider.value = m_theWallet.GetQuantityOfCurrency(currencyName);

			CounterLabel.text = string.Format("{0}/{1}", CounterSlider.value, CounterSlider.maxValue);

			// Whether the requirement is met comes from the wallet check, not from the slider, so
			// it does not depend on the clamped value.
			bool isFull = m_theWallet.HasOfCurrencyAtLeast(currencyName, (uint)m_requirement.Quantity);

			NotFullFilledImage.gameObject.SetActive(!isFull);
			FullFilledImage.gameObject.SetActive(isFull);

			SliderColor.color = isFull ? FullFilledColor : NoFullFilledColor;
		}



		private ItemType GetItemType4CarUpgradeParameterType()
		{
			switch(m_requirement.RequirementType)
			{
			case CarUpgradeParameterType.BLUEPRINT:
				return GetItemType4CarType();
			case CarUpgradeParameterType.NEED_BRAKE_UPGRADE_POINT:
				return ItemType.UPGRADE_BRAKE;
			case CarUpgradeParameterType.NEED_CONTROL_UPGRADE_POINT:
				return ItemType.UPGRADE_CONTROL;
			case CarUpgradeParameterType.NEED_POWER_UPGRADE_POINT:
				return ItemType.UPGRADE_POWER;
			case CarUpgradeParameterType.HARD_CURRENCY:
				return ItemType.HARD_CURRENCY;
			case CarUpgradeParameterType.SOFT_CURRENCY:
				return ItemType.SOFT_CURRENCY;
			}

			// Types not listed give INVALID for the card.
			return ItemType.INVALID;
		}



		private string GetCurrencyName4CarUpgradeParameterType()
		{
			switch(m_requirement.RequirementType)
			{
			case CarUpgradeParameterType.BLUEPRINT:
				// Blueprints are counted per car, so this name depends on the car id passed to
				// SetRequirement.
				return VALVAREXWallet.GetBlueprintCurrencyName(m_carId);
			case CarUpgradeParameterType.NEED_BRAKE_UPGRADE_POINT:
				return "Upgrade Point Brake";
			case CarUpgradeParameterType.NEED_CONTROL_UPGRADE_POINT:
				return "Upgrade Point Handling";
			case CarUpgradeParameterType.NEED_POWER_UPGRADE_POINT:
				return "Upgrade Point Power";
			case CarUpgradeParameterType.HARD_CURRENCY:
				return "Hard";
			case CarUpgradeParameterType.SOFT_CURRENCY:
				return "Soft";
			}

			return string.Empty;
		}



		private ItemType GetItemType4CarType()
		{
			// The tweaks data is fetched once per component. If the addon is missing, the lookup
			// is tried again on the next call and INVALID is returned in the meantime.
			if (m_tweaksData == null)
			{
				TweaksBackendAddon tweaksAddOn = (TweaksBackendAddon)GameLibrary.Core.Utils.Singleton<GameApp>.Instance.GetAddon<GameLibrary.Core.Addons.Interfaces.IBackendAddon>(TweaksBackendAddon.ADDON_TOKEN);
				if (tweaksAddOn != null)
				{
					m_tweaksData = (VALVAREXTweaksData)tweaksAddOn.Data;
				}
			}

			return m_tweaksData != null ? m_tweaksData.GetBlueprintFromCarId(m_carId) : ItemType.INVALID;
		}
	}
}
