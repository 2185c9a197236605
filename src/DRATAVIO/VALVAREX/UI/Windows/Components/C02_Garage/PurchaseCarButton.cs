/*
 * Purchase button for one car in one currency. SetRequisite supplies the car and unlock
 * requirement and shows the price. The price is refreshed again on translation and on each wallet
 * currency change while enabled. OnClick raises OnPurchaseCarEvent with the requirement's Purchase
 * result.
 */
namespace DRATAVIO.VALVAREX.UI.Windows.Components.C02_Garage
{
    using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
    using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUnlock;
    using DRATAVIO.VALVAREX.SaveGame.Data;
    using GameLibrary.Core.App;
    using GameLibrary.Core.UI.Localization;
    using System;
    using TMPro;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;
    using Button = UnityEngine.UI.Button;

    [RequireComponent(typeof (Button))]
    public class PurchaseCarButton : LocalizableMonoBehaviour
    {
        [Serializable]
        public class PurchaseCarEvent : UnityEvent<bool>
        {
        }

        public TMP_Text PriceLabel;
        public PriceType PriceId;
        [HideInInspector]
        public string Discount;

        private Button m_button;
        private CarUnlockRequirement m_unlockRequirement;
        private CarType m_carId;
        private VALVAREXWallet m_theUserWallet;

        public PurchaseCarEvent OnPurchaseCarEvent = new PurchaseCarEvent();
        
        /// <summary>
        /// Off, so the price is only refreshed by SetRequisite, currency changes or an explicit
        /// translation.
        /// </summary>
        protected override bool AutoTranslateOnEnable
        {
            get { return false; }
        }

        protected override void DoTranslateImpl()
        {
            UpdatePrice();
        }

        private void Awake()
        {
            // Awake runs before OnEnable, so the wallet is available when the listener is added.
            m_theUserWallet = (VALVAREXWallet) GameApp.Instance.UserMgr.GetCurrentUser.Wallet;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            m_theUserWallet.OnCurrencyChangeEvent.AddListener(OnCurrencyChangeEventHandler);
        }

        protected override void OnDisable()
        {
            if (m_theUserWallet != null)
            {
                m_theUserWallet.OnCurrencyChangeEvent.RemoveListener(OnCurrencyChangeEventHandler);
            }

            base.OnDisable();
        }

        public void SetRequisite(CarType _carId, CarUnlockRequirement _unlockRequirement)
        {
            if (m_button == null)
            {
                // The button is fetched on the first SetRequisite. UpdatePrice only touches it
                // after m_unlockRequirement is set, which happens in this method.
                m_button = GetComponent<Button>();
            }

            m_carId = _carId;
            m_unlockRequirement = _unlockRequirement;
            UpdatePrice();
        }

        public void OnClick()
        {
            // The label text passed to Purchase is what UpdatePrice last displayed.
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
                uint price = m_unlockRequirement.GetPrice(PriceId);

                if (price > 0)
                {
                    if (PriceId == PriceType.BLUEPRINT)
                    {
                        // Blueprint prices show owned versus required for this car's blueprint
                        // currency, for example "3/10".
                        PriceLabel.text = string.Format("{0}/{1}", m_theUserWallet.GetQuantityOfCurrency(VALVAREXWallet.GetBlueprintCurrencyName(m_carId)), price);
                    }
                    else
                    {
                        // N0 adds group separators and no decimals, so 12500 shows as "12,500"
                        // under a culture using commas.
                        PriceLabel.text = price.ToString("N0");
                    }

                    gameObject.SetActive(true);
                    m_button.interactable = true;
                }
                else
                {
                    // A zero price leaves the button's visibility as it was but makes it
                    // non-interactable.
                    m_button.interactable = false;
                }
            }
            else
            {
                // Hiding the object with no requirement or wallet also runs OnDisable, which
                // removes the currency listener.
                gameObject.SetActive(false);
            }
        }
    }
}
