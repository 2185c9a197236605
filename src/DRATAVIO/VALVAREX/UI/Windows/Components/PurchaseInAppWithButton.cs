/*
 * Presents one in-app purchase product as a button and starts its purchase on click.
 * SetInAppPurchaseItem replaces the previous detail view with a new PurchaseItemDetail instance.
 * It colors the button by payment kind, picks either the icon-plus-label or the single-label
 * layout, enables the matching no-internet child behaviours, and writes the label. A click raises
 * OnClickEvent, hands the product to the revenue add-on's BuyProductID, and for video products
 * with a placement sends an incentivized-video analytics action. The detail instance is destroyed
 * on the next set or when this object is destroyed.
 */
namespace DRATAVIO.VALVAREX.UI.Windows.Components
{
	using UnityEngine;
	using UnityEngine.Events;
	using UnityEngine.UI;
	using TMPro;
	using GameLibrary.Core.App;
	using GameLibrary.Core.Utils;
	using GameLibrary.Core.UI.Localization;
	using GameLibrary.Core.Addons.Interfaces;
	using GameLibrary.Revenue.IAP.Addons;
	using GameLibrary.Revenue.IAP.Addons.Data;
	using DRATAVIO.VALVAREX.Gameplay.Revenue;
	using DRATAVIO.VALVAREX.Analytics.Data;
	using DRATAVIO.VALVAREX.UI.Utils;

	[RequireComponent(typeof(Button))]
	public class PurchaseInAppWithButton : LocalizableMonoBehaviour
	{
		#region Public Types

		[System.Serializable]
		public class ClickEvent : UnityEvent {}

		#endregion

		#region Public Inspector

		[Header("Detail")]
		public GameObject						ItemDetailPrefab;
		public Transform						ItemDetailParent;

		[Header("Button")]
		public Image							ButtonSprite;
		public Color							PayWithVideo;
		public Color							PayWithInGameCurrency;
		public Color							PayWithRealCurrency;
		public GameObject						ButtonIconParent;
		public Image							ButtonIconSprite;
		public TMP_Text							ButtonIconLabel;
		public TMP_Text							ButtonSingleLabel;

		#endregion

		#region Public Vars

		public ClickEvent						OnClickEvent = new ClickEvent();

		#endregion

		#region Private

		private Button							m_theButton;
		private InAppPurchaseItem				m_product;
		/// <summary>
		/// True only for video-for-currency products; it gates the analytics send on click.
		/// </summary>
		private bool							m_sendIncentivizedVideoAnalytic;
		private string							m_incentivizedVideoPlacement;
		private PurchaseItemDetail				m_runTimeObject;

		#endregion

		#region Impl LocalizableMonoBehaviour
		
		/// <summary>
		/// Labels are written at the end of SetInAppPurchaseItem, which is why translation is not
		/// run on enable.
		/// </summary>
		protected override bool AutoTranslateOnEnable { get { return false; } }

		#endregion	

		#region MonoBehaviour impl

		private void Awake()
		{
			m_theButton = this.GetComponent<Button>();
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			m_theButton.onClick.AddListener(OnClickEventHandler);
		}

		protected override void OnDisable()
		{
			m_theButton.onClick.RemoveListener(OnClickEventHandler);
			base.OnDisable();
		}
		protected void OnDestroy()
		{
			Clear();
		}
		#endregion

		#region Public

		public void SetInAppPurchaseItem(InAppPurchaseItem _product, bool _showBackground, string _incentivizedVideoPlacement)
		{
			// Destroys the detail view from a previous call so repeated calls do not stack
			// instances.
			Clear();
			m_product						= _product;
			m_incentivizedVideoPlacement	= _incentivizedVideoPlacement;
			m_sendIncentivizedVideoAnalytic	= false;

			//Populate the box image itself as a child of the button
			GameObject itemInstance			= Instantiate(ItemDetailPrefab);
			// Passing false keeps the prefab's local layout values instead of preserving its world
			// position.
			itemInstance.transform.SetParent(ItemDetailParent, false);
			m_runTimeObject					= itemInstance.GetComponent<PurchaseItemDetail>();
			m_runTimeObject.SetInAppPurchaseItem(_product, _showBackground);

			//Set the colour of the Button and the icon in the button
			if(_product is TweakableVideo2CurrencyInAppPurchaseItem)
			{
				// Video products always use the icon layout and the video color, whatever their
				// money flag.
				ButtonIconParent.SetActive(true);
				ButtonSingleLabel.gameObject.SetActive(false);
				ButtonSprite.color = PayWithVideo;

				ButtonIconSprite.sprite = ((TweakableVideo2CurrencyInAppPurchaseItem)_product).PurchaseWithIcon;
				m_sendIncentivizedVideoAnalytic = true;
			}
			else
			{
				// Non-video products are colored by whether they cost real money or in-game
				// currency.
				ButtonSprite.color = _product.PurchaseWithRealMoney ? PayWithRealCurrency : PayWithInGameCurrency;

				// Products paid with hard currency show that currency's icon. All other non-video
				// products use the plain label.
				if(_product is TweakableCurrencyWithHardCurrencyInAppPurchaseItem)
				{
					ButtonIconParent.SetActive(true);
					ButtonSingleLabel.gameObject.SetActive(false);
					ButtonIconSprite.sprite = ((TweakableCurrencyWithHardCurrencyInAppPurchaseItem)_product).PurchaseWithIcon;
				}
				else
				{
					ButtonIconParent.SetActive(false);
					ButtonSingleLabel.gameObject.SetActive(true);
				}
			}

			// A video needs the internet and a daily video left, a real-money buy the internet.
			GetComponentInChildren<Buttons_NoInternetVideoRewardBehaviour>(true).enabled = _product is TweakableVideo2CurrencyInAppPurchaseItem;
			// Both child behaviours must exist, including inactive ones, or the lookup returns
			// null.
			GetComponentInChildren<Buttons_NoInternetBehaviour>(true).enabled = _product.PurchaseWithRealMoney;

			// Run directly because AutoTranslateOnEnable is false.
			DoTranslateImpl();
		}

		protected override void DoTranslateImpl()
		{
			// Video products read a translated word, others the product's price string. Both
			// labels get the same text, and only the one matching the active layout is visible.
			string theLabel = (m_product is TweakableVideo2CurrencyInAppPurchaseItem) ? TranslationMgr.GetString("STR_VIDEO"): m_product.PriceDisplay;
			ButtonIconLabel.text = theLabel;
			ButtonSingleLabel.text = theLabel;
		}

		#endregion

		#region Private

		private void OnClickEventHandler()
		{
			//Let parent class listen to this event
			OnClickEvent.Invoke();

			// Cast to RevenueInAppBackendAddon because BuyProductID is declared on that type.
			RevenueInAppBackendAddon theRevenueAddon = (RevenueInAppBackendAddon)Singleton<GameApp>.Instance.GetAddon<IBackendAddon>(RevenueInAppBackendAddon.ADDON_TOKEN);
			theRevenueAddon.BuyProductID(m_product);

			// Requires both a video product and a non-empty placement.
			if(m_sendIncentivizedVideoAnalytic && !string.IsNullOrEmpty(m_incentivizedVideoPlacement))
			{
				new IncentivizedVideoAnalyticsAction(m_incentivizedVideoPlacement).Send();
			}
		}

		private void Clear()
		{
			if(m_runTimeObject != null)
				Destroy(m_runTimeObject.gameObject);
		}
		#endregion
	}
}
