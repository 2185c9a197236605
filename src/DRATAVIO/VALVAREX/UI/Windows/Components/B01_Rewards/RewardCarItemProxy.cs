/*
 * Renders one reward card in one of three layouts (blueprint, upgrade points or currency) by
 * activating one of three panel objects and deactivating the other two. SetItemType builds the
 * card from an item type alone, as a preview without an amount. SetReward builds it from an actual
 * reward item, including its quantity and the double-reward badge. Both store state that
 * DoTranslateImpl later reads to fill the localized labels, and both retranslate at once when a
 * translation manager is present. StartAnimation plays the reveal and reports it to the box opener
 * assigned from outside.
 */
using GameLibrary.Core.UI.Localization;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Rewards.Implementation;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using GameLibrary.Gameplay.Tweaks.Addons;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUpgrade;
using GameLibrary.Core.App;
using GameLibrary.Core.Utils;
using GameLibrary.Gameplay.Rewards.Addons.Data.Implementation;
using GameLibrary.Core.Addons.Interfaces;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace DRATAVIO.VALVAREX.UI.Windows.Components.B01_Rewards
{
	public class RewardCarItemProxy : LocalizableMonoBehaviour
	{
		public AvailableCarClasses AvailableCarClasses;
		
		/// <summary>
		/// Assigned by code rather than in the inspector; StartAnimation calls it without a null
		/// check, so it must be set before a card is revealed.
		/// </summary>
		[HideInInspector]
		public BoxOpenerProxy boxOpenerManager;
		
		[Header("Common")]
		
		public GameObject DoubleReward;
		public Animator FxAnimator;
		public GameObject BackCardGO;
		
		[Header("Blueprint")]
		
		public GameObject BlueprintGO;
		public TMP_Text BlueprintTitleLabel;
		public TMP_Text CarNameLabel;
		public Image CarIcon;
		public Image CarImage;
		
		[Header("Upgrade")]
		
		public GameObject UpgradeGO;
		public Sprite BrakeSprite;
		public Sprite PowerSprite;
		public Sprite HandlingSprite;
		public TMP_Text UpgradeTitleLabel;
		public TMP_Text UpgradeTypeLabel;
		public Image UpgradeImage;
		
		[Header("Currency")]
		
		public GameObject CurrencyGO;
		public TMP_Text CurrencyTypeLabel;
		public TMP_Text CurrencyQuantityLabel;
		public Image CurrencyImage;
		public Sprite SoftCurrencyIcon;
		public Sprite HardCurrencyIcon;

		public Sprite SoftCurrencyImage;
        public Sprite HardCurrencyImagen;

        /// <summary>
        /// DoTranslateImpl skips the car-name and upgrade labels while m_itemType or m_upgradeType
        /// equals INVALID.
        /// </summary>
        private VALVAREXTweaksData m_tweaksData;
		private RewardItem    m_rewardItem;
		private ItemType      m_itemType;
		private UpgradeType   m_upgradeType;
		
		
		/// <summary>
		/// Cached in Awake so that StartAnimation can lock the card; the null check there lets
		/// cards without a Button still animate.
		/// </summary>
		private Button buttonComponent;
		
		//--------------------------------------------------------------------------
		
		protected override bool AutoTranslateOnEnable
		{
			get
			{
				return true;
			}
		}
		
		//--------------------------------------------------------------------------
		
		protected override void DoTranslateImpl ()
		{
			BlueprintTitleLabel.text = TranslationMgr.GetString("STR_CAR_BLUEPRINTS");
			UpgradeTitleLabel.text   = TranslationMgr.GetString("STR_UPGRADE_POINTS");
			
			var ritm = m_rewardItem as RewardItemCurrency;
			if (ritm != null) {
				// Only the names "Hard" and "Soft" are mapped; any other currency name leaves the
				// type label unchanged.
				switch (ritm.CurrencyName) {
					case "Hard":
						CurrencyTypeLabel.text = TranslationMgr.GetString("STR_GOLD");
						break;
					case "Soft":
						CurrencyTypeLabel.text = TranslationMgr.GetString("STR_COINS");
						break;
				}
			}
			// Both this branch and the blueprint reward below can write CarNameLabel; when both
			// apply, the reward item's car wins because it is written second.
			if (m_itemType != ItemType.INVALID)
			{
				CarNameLabel.text = CarInfo.GetDisplayName(m_tweaksData.GetCarIdFromBlueprint(m_itemType));
			}
			var rbp = m_rewardItem as RewardItemCarBlueprint;
			if (rbp != null) {
				CarNameLabel.text = CarInfo.GetDisplayName(rbp.Type);
			}
			if (m_upgradeType != UpgradeType.INVALID) {
				UpgradeTypeLabel.text = TranslationMgr.GetString(CarUpgradeRequirement.GetStatName(m_upgradeType));
			}
		}
		
		//--------------------------------------------------------------------------
		
		private void Awake ()
		{
			buttonComponent = GetComponent<Button>();
			
			GrabTweaks();
		}
		
		//--------------------------------------------------------------------------
		
		private void GrabTweaks ()
		{
			// Tweak data is fetched only once; if the tweaks addon is missing, the field stays
			// null.
			if (m_tweaksData != null) {
				return;
			}
			
			var app = Singleton<GameApp>.Instance;
			var tweaksAdn = app.GetAddon<IBackendAddon>(GameLibrary.Gameplay.Tweaks.Addons.TweaksBackendAddon.ADDON_TOKEN) as GameLibrary.Gameplay.Tweaks.Addons.TweaksBackendAddon;
			if (tweaksAdn != null) {
				m_tweaksData = (VALVAREXTweaksData)tweaksAdn.Data;
			}
		}
		
		//--------------------------------------------------------------------------
		
		public void SetItemType (ItemType _itemType, AvailableCars _carInfos, bool preview = false)
		{
			// Stored before the switch so that DoTranslateImpl, run at the end, can derive the car
			// name from it.
			m_itemType = _itemType;
			
			DoubleReward.SetActive(false);
			
			switch (_itemType)
			{
				case ItemType.HARD_CURRENCY:
					// Type-only previews have no amount, so the quantity text is cleared.
					ShowCurrencySneakPeek(true, string.Empty);
					break;
				
				case ItemType.SOFT_CURRENCY:
					ShowCurrencySneakPeek(false, string.Empty);
					break;

				case ItemType.UPGRADE_BRAKE:
					ShowUpgradeSneakPeek(UpgradeType.BRAKE);
					break;

				case ItemType.UPGRADE_CONTROL:
					ShowUpgradeSneakPeek(UpgradeType.HANDLING);
					break;

				case ItemType.UPGRADE_POWER:
					ShowUpgradeSneakPeek(UpgradeType.POWER);
					break;
				
				// INVALID leaves every panel and the badge state as they were, apart from
				// DoubleReward already being hidden.
				case ItemType.INVALID:
					break;
				
				// Every item type not listed above is treated as a car blueprint and mapped to a
				// car through tweak data.
				default:
					ShowBlueprintSneakPeek(_itemType, _carInfos, preview);
					break;
			}
			
			if (TranslationMgr != null)
			{
				DoTranslateImpl();
			}
		}
		
		//--------------------------------------------------------------------------
		
		public void SetReward (RewardItem _rewardItem, bool _isDoubleReward, AvailableCars _carInfos)
		{
			m_rewardItem = _rewardItem;
			
			DoubleReward.SetActive(_isDoubleReward);
			
			var reward = m_rewardItem as RewardItemCarBlueprint;
			if (reward != null) {
				ShowBlueprintSneakPeek(reward.Type, _carInfos);
			}
			else if (m_rewardItem is RewardItemUpgradePoint) {
				ShowUpgradeSneakPeek(((RewardItemUpgradePoint)m_rewardItem).Type);
			}
			else {
				// A reward that is neither a blueprint nor an upgrade point must be a currency
				// item, or this explicit cast throws InvalidCastException.
				RewardItemCurrency currency = (RewardItemCurrency)m_rewardItem;
				// Only the exact name "Hard" selects the hard layout; N0 adds group separators and
				// no decimals, so 12500 becomes "12,500" under an English culture.
				ShowCurrencySneakPeek(currency.CurrencyName == "Hard", currency.Quantity.ToString("N0"));
			}
			
			if (TranslationMgr != null) {
				DoTranslateImpl();
			}
		}
		
		//--------------------------------------------------------------------------
		
		public void StartAnimation ()
		{
			if (buttonComponent) {
				// Disabling the button first means a revealing card no longer accepts clicks.
				buttonComponent.interactable = false;
			}
			FxAnimator.enabled = true;
			FxAnimator.SetBool("RevealCard", true);
			boxOpenerManager.NewCardRevealed();
		}
		
		//--------------------------------------------------------------------------
		
		private void ShowBlueprintSneakPeek (ItemType _itemType, AvailableCars _carInfos, bool preview = false)
		{
			GrabTweaks();
			// Makes sure tweak data is cached before the blueprint item type is mapped to its car
			// type.
			ShowBlueprintSneakPeek(m_tweaksData.GetCarIdFromBlueprint(_itemType), _carInfos, preview);
		}
		
		//--------------------------------------------------------------------------
		
        private void ShowBlueprintSneakPeek(CarType _carType, AvailableCars _carInfos, bool preview = false)
        {
            BlueprintGO.SetActive(true);
            UpgradeGO.SetActive(false);
            CurrencyGO.SetActive(false);

            // The class icon comes from tweak data (car to class), while the car picture comes
            // from the passed AvailableCars.
            CarIcon.sprite = AvailableCarClasses.GetSprite4CarClassType(m_tweaksData.GetCarClassFromCarId(_carType));
            CarImage.sprite = _carInfos.GetSprite4CarType(_carType);
			// Preview cards are shown face up and static: the animator is stopped, the back face
			// hidden and clicks disabled.
			if (preview)
			{
				FxAnimator.enabled = false;
				BackCardGO.SetActive(false);
				GetComponent<Button>().interactable = false;
			}
		}
		
		//--------------------------------------------------------------------------
		
		private void ShowUpgradeSneakPeek (UpgradeType _upgradeType)
		{
			// Remembered so that DoTranslateImpl can name the stat from it.
			m_upgradeType = _upgradeType;
			
			BlueprintGO.SetActive(false);
			UpgradeGO.SetActive(true);
			CurrencyGO.SetActive(false);
			
			switch (_upgradeType)
			{
				case UpgradeType.POWER:
                    UpgradeImage.sprite = PowerSprite;
					break;
				
				case UpgradeType.BRAKE:
                    UpgradeImage.sprite = BrakeSprite;
					break;
				
				case UpgradeType.HANDLING:
                    UpgradeImage.sprite = HandlingSprite;
					break;
				
				default:
					// Any other stat clears the image instead of keeping a sprite left by an
					// earlier card.
					UpgradeImage.sprite = null;
					break;
			}
		}
		
		//--------------------------------------------------------------------------
		
		private void ShowCurrencySneakPeek (bool _isHard, string _quantity)
		{
			BlueprintGO.SetActive(false);
			UpgradeGO.SetActive(false);
			CurrencyGO.SetActive(true);
			
			CurrencyQuantityLabel.text = _quantity;
			// A hard card shows HardCurrencyImagen and any other card shows SoftCurrencyImage.
			CurrencyImage.sprite = _isHard ? HardCurrencyImagen : SoftCurrencyImage;
		}
	}
}
