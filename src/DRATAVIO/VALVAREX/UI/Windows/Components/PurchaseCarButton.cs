/*
 * Shows and handles one way of paying to unlock a car, for example blueprints or a currency,
 * chosen by PriceId. SetRequisite supplies the car and its unlock requirement and refreshes the
 * display. While enabled, the display also refreshes whenever the user's wallet reports a currency
 * change. UpdatePrice hides the whole object when there is no requirement or wallet, or when the
 * price for this type is zero. Otherwise it shows the price and an optional progress slider. A
 * click asks the requirement to Purchase and forwards the bool result through OnPurchaseCarEvent.
 */
using DRATAVIO.VALVAREX.Analytics.Data;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Revenue;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUnlock;
using DRATAVIO.VALVAREX.SaveGame.Data;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.SaveGame.Data;
using GameLibrary.Core.UI.Localization;
using GameLibrary.Core.Utils;
using GameLibrary.Revenue.IAP.Addons;
using GameLibrary.Revenue.IAP.Addons.Data;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DRATAVIO.VALVAREX.UI.Windows.Components
{
	[RequireComponent(typeof(Button))]
	public class PurchaseCarButton : LocalizableMonoBehaviour
	{
		#region Public - Inspector

		public TMP_Text							PriceLabel;
		public PriceType						PriceId;
		[HideInInspector]
		public string							Discount;
        public Slider                           Slider;
        public Color                            NoFullFilledColor;
        public Color                            FullFilledColor;
        public Image                            SliderColor;


		#endregion

		#region Public types

		[Serializable]
		public class PurchaseCarEvent : UnityEvent<bool> {}

		#endregion

		#region Public

		/// <summary>
		/// Raised with the value returned by CarUnlockRequirement.Purchase on each click.
		/// </summary>
		public PurchaseCarEvent					OnPurchaseCarEvent	= new PurchaseCarEvent();

		#endregion

		#region Private - Inspector

		private Button							m_button;
		private CarUnlockRequirement			m_unlockRequirement;
        private CarType                         m_carId;
        private VALVAREXWallet                  m_theUserWallet;

		#endregion

		#region	Overriden from LocalizableMonoBehaviour

		/// <summary>
		/// Translation does not run on enable. The label is refreshed by SetRequisite, by wallet
		/// changes, and by explicit translation calls.
		/// </summary>
		protected override bool AutoTranslateOnEnable { get { return false; } }

		protected override void DoTranslateImpl()
		{
			UpdatePrice();
		}

		#endregion

		#region Pivate - Methods

		private void Awake()
		{
			m_button = this.GetComponent<Button>();
            
            // The wallet is taken once from the current user and cast to VALVAREXWallet, so a
            // current user must exist when the component awakes.
            m_theUserWallet = (VALVAREXWallet)Singleton<GameApp>.Instance.UserMgr.GetCurrentUser.Wallet;           
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			m_button.onClick.AddListener(OnClickEventHandler);
            // Subscribed only while enabled; OnDisable removes the same handler.
            m_theUserWallet.OnCurrencyChangeEvent.AddListener(OnCurrencyChangeEventHandler);
        }

		protected override void OnDisable()
		{
            if (m_theUserWallet != null)
            {
                m_theUserWallet.OnCurrencyChangeEvent.RemoveListener(OnCurrencyChangeEventHandler);
            }
			m_button.onClick.RemoveListener(OnClickEventHandler);
			base.OnDisable();
		}

		#endregion

		#region Internal public 

		public void SetRequisite(CarType _carId, CarUnlockRequirement _unlockRequirement)
		{
            m_carId             = _carId;
			m_unlockRequirement	= _unlockRequirement;
			UpdatePrice();
		}

		#endregion
        
		#region Private

		private void OnClickEventHandler()
		{
			// Passes the displayed label text along with the price type and discount, so the label
			// must already be up to date.
			OnPurchaseCarEvent.Invoke(m_unlockRequirement.Purchase(PriceId, PriceLabel.text, Discount));
		}

        private void OnCurrencyChangeEventHandler(string _currencyName)
        {
            UpdatePrice();
        }

		private void UpdatePrice()
		{
            if (m_unlockRequirement != null && m_theUserWallet != null)
            {
                uint thePriceValue = m_unlockRequirement.GetPrice(PriceId);
                // A zero price means this payment option does not apply to the car, so the object
                // falls through to being hidden.
                if(thePriceValue > 0)
                {
                    // Reactivates the object, since an earlier refresh may have hidden it. Hiding
                    // disables the component, which unsubscribes from wallet events, so a hidden
                    // button refreshes again only on SetRequisite or translation.
                    gameObject.SetActive(true);
                    if(PriceId == PriceType.BLUEPRINT)
                    {
                        uint theOwnedQuantity = GetOwnedQuantity();
                        // Shows owned over needed, e.g. 3 blueprints owned of 10 gives "3/10".
                        PriceLabel.text = string.Format("{0}/{1}", theOwnedQuantity, thePriceValue);
                        if(null != Slider)
                        {
                            SetSlider(theOwnedQuantity, thePriceValue);
                        }
                    }
                    else
                    {
                        // "N0" prints the amount with group separators and no decimals, e.g. 12500
                        // shows as "12,500" under an English culture.
                        PriceLabel.text = thePriceValue.ToString("N0");
                        if(null != Slider)
                        {
                            SetSlider(GetOwnedQuantity(), thePriceValue);
                        }
                    }
        			m_button.interactable = true;
                    return;
                }
            }
            // Reached when the requirement or wallet is missing, or the price is zero.
            gameObject.SetActive(false);
		}

        private void SetSlider(uint _ownedQuantity, uint _price)
        {
            Slider.maxValue = _price;
            // Clamped so the bar never overflows, e.g. owning 15 against a price of 10 sets the
            // value to 10.
            Slider.value = Math.Min(_ownedQuantity, _price);
            // The full color is used once the price is reached, owning more than it too.
            SliderColor.color = _ownedQuantity >= _price ? FullFilledColor : NoFullFilledColor;
        }

        private uint GetOwnedQuantity()
        {
            if (PriceId == PriceType.BLUEPRINT)
            {
                // Blueprints are a per-car currency whose name comes from the car id set in
                // SetRequisite.
                return m_theUserWallet.GetQuantityOfCurrency(VALVAREXWallet.GetBlueprintCurrencyName(m_carId));
            }
            else if(PriceId == PriceType.HARD_CURRENCY)
            {
                return m_theUserWallet.GetQuantityOfCurrency("Hard");
            }
            else if(PriceId == PriceType.SOFT_CURRENCY)
            {
                return m_theUserWallet.GetQuantityOfCurrency("Soft");
            }
            else
            {
                // Any other price type counts as owning nothing, so the slider stays empty.
                return 0;
            }
        }

		#endregion
	}
}
