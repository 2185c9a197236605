/*
 * One card in the card-opening reveal. SetRewardCard creates a CardItem under CardParent and
 * configures it by reward kind: blueprints and upgrade points are mapped to an ItemType through
 * the tweaks data, and currencies to hard or soft. A tap forwards this item to the P301
 * controller's RevealCard. Flip turns the card only if it is still hidden. The tweaks data is
 * fetched lazily from the tweaks add-on and cached.
 */
using UnityEngine;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.Addons.Data.Implementation;
using DRATAVIO.VALVAREX.Gameplay.Rewards.Implementation;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using GameLibrary.Core.Utils;
using GameLibrary.Core.App;
using GameLibrary.Gameplay.Tweaks.Addons;
using GameLibrary.Core.Addons.Interfaces;

namespace DRATAVIO.VALVAREX.UI.Windows.Components
{
public class RewardCardItem : MonoBehaviour
{
	#region Public - Inspector
	
	public CardItem	CardItemPrefab;
	public Transform CardParent;

	#endregion

	#region Private - Vars

	private CardItem			m_cardItemInstance;
	private P301_OpenCardsController	m_cardsController;
	private VALVAREXTweaksData m_tweaksData;

	#endregion
	
	#region Public - Methods

	/// <summary>
	/// Returns whether a flip happened. A second call on the same card returns false.
	/// </summary>
	public bool Flip()
	{
		if(m_cardItemInstance.IsHidden)
		{
			m_cardItemInstance.Flip();
			return true;
		}
		return false;
	}

	public void SetRewardCard(RewardItem _rewardItem, bool _isDoubleReward, P301_OpenCardsController _cardsController)
	{
		m_cardsController		= _cardsController;
		CardItem theNewCardItem	= Instantiate(CardItemPrefab);
		theNewCardItem.transform.SetParent(CardParent, false);
		m_cardItemInstance		= theNewCardItem.GetComponent<CardItem>();

		// Reward types other than these three leave the new card unconfigured.
		if (_rewardItem is RewardItemCarBlueprint)
		{
			RewardItemCarBlueprint theCarBlueprint = (RewardItemCarBlueprint)_rewardItem;

			m_cardItemInstance.ConfigureCard(GetItemTypeByCarType(theCarBlueprint.Type), theCarBlueprint.Quantity, _isDoubleReward, true);
		}
		else if (_rewardItem is RewardItemUpgradePoint)
		{
			RewardItemUpgradePoint theCarStat = (RewardItemUpgradePoint)_rewardItem;
			m_cardItemInstance.ConfigureCard(GetItemTypeByUpgradeType(theCarStat.Type), theCarStat.Quantity, _isDoubleReward, true);
		}
		else if (_rewardItem is RewardItemCurrency)
		{
			RewardItemCurrency	theCurrencyItem = (RewardItemCurrency)_rewardItem;
			// Only the exact name "Hard" maps to hard currency. Any other currency name is shown
			// as soft.
			ItemType			theCurrency		= (theCurrencyItem.CurrencyName == "Hard") ? ItemType.HARD_CURRENCY : ItemType.SOFT_CURRENCY;
			m_cardItemInstance.ConfigureCard(theCurrency, theCurrencyItem.Quantity, _isDoubleReward, true);
		}
	}

	public void OnTap()
	{
		m_cardsController.RevealCard(this);
	}

	#endregion

	#region Private - Methods

	private ItemType GetItemTypeByCarType(CarType _carType)
	{
		// Looked up on first need and cached. If the add-on is missing, the next call tries again.
		if (m_tweaksData == null)
		{
			TweaksBackendAddon theTweaks = (TweaksBackendAddon)Singleton<GameApp>.Instance.GetAddon<IBackendAddon>(TweaksBackendAddon.ADDON_TOKEN);
			if (theTweaks != null)
			{
				m_tweaksData = (VALVAREXTweaksData)theTweaks.Data;
			}
		}
		// Falls back to ItemType.INVALID while the tweaks data cannot be found. The upgrade
		// variant below does the same.
		return m_tweaksData != null ?  m_tweaksData.GetBlueprintFromCarId(_carType) : ItemType.INVALID;
    }

	private ItemType GetItemTypeByUpgradeType(UpgradeType _upgradeType)
	{
		if (m_tweaksData == null)
		{
			TweaksBackendAddon theTweaks = (TweaksBackendAddon)Singleton<GameApp>.Instance.GetAddon<IBackendAddon>(TweaksBackendAddon.ADDON_TOKEN);
			if (theTweaks != null)
			{
				m_tweaksData = (VALVAREXTweaksData)theTweaks.Data;
			}
		}
        return m_tweaksData != null ? m_tweaksData.GetBlueprintFromUpgradeType(_upgradeType) : ItemType.INVALID;
	}

	#endregion
}
}
