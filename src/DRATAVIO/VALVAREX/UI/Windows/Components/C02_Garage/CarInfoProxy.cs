/*
 * One row of the garage car list. SetDataImpl fills the car and class sprites, looks up the car's
 * save data, subscribes to wallet currency changes and slot car purchases, and sets the initial
 * state. Both events rerun RefreshUI, which switches between the locked and owned looks, showing
 * the upgradeable gizmo when any stat upgrade's requisites are met. OnSelect keeps the selected
 * gizmo in step with list selection.
 */
namespace DRATAVIO.VALVAREX.UI.Windows.Components.C02_Garage
{
    using DRATAVIO.VALVAREX.Gameplay.Common;
    using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
    using DRATAVIO.VALVAREX.Gameplay.Tweaks;
    using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data;
    using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUpgrade;
    using DRATAVIO.VALVAREX.SaveGame.Data;
    using GameLibrary.Core.App;
    using GameLibrary.Core.Addons.Interfaces;
    using GameLibrary.Core.UI.Windows.Utils;
    using GameLibrary.Gameplay.Tweaks.Addons;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    public class CarInfoProxy : ProxyListItem<CarInfo>
    {
        public AvailableCarClasses CarClasses;
        public Image CarImage;
        public Image CarClassImage;
        public RectTransform SelectedGizmo;
        public RectTransform UpgradeableGizmo;
        public RectTransform LockedGizmo;
        public RectTransform OfferGizmo;
        public TMP_Text DiscountLabel;

        private VALVAREXTweaksData m_tweaksData;
        private VALVAREXSlot m_theSlot;
        private VALVAREXWallet m_theWallet;
        private CarData m_carData;

        /// <summary>
        /// Nothing in this row is localized, so translation does nothing.
        /// </summary>
        protected override void DoTranslateImpl()
        {
            
        }

        protected override void SetDataImpl()
        {
            CarImage.sprite = Item.CarSprite;

            GameApp app = GameApp.Instance;
            TweaksBackendAddon tweaksAddon = (TweaksBackendAddon) app.GetAddon<IBackendAddon>(TweaksBackendAddon.ADDON_TOKEN);
            m_tweaksData = (VALVAREXTweaksData) tweaksAddon.Data;

            // The class icon comes from the car's class in the tweaks data, not from the CarInfo
            // asset.
            CarClassImage.sprite = CarClasses.GetSprite4CarClassType(m_tweaksData.GetCarClassFromCarId(Item.CarType));

            var theUser = app.UserMgr.GetCurrentUser;
            m_theWallet = (VALVAREXWallet) theUser.Wallet;
            // These listeners stay attached until OnTerminate removes them.
            m_theWallet.OnCurrencyChangeEvent.AddListener(OnCurrencyChangeEventHandler);

            m_theSlot = theUser.GetCurrentSlot<VALVAREXSlot>();
            m_theSlot.OnCarPurchaseEvent.AddListener(OnCarPurchaseEventHandler);
            m_carData = m_theSlot.GetCarData(Item.CarType);
            // Shows the gizmo first for the slot's current car. Later list selection changes it
            // through OnSelect.
            SelectedGizmo.gameObject.SetActive(m_theSlot.CurrentCarData.CarType == Item.CarType);
            // refreshes state ('Locked', 'Upgradeable' or 'Normal')
            RefreshUI();
        }

        /// <summary>
        /// Removes both listeners and nulls the references. The null checks make a repeated call do
        /// nothing.
        /// </summary>
        private void OnTerminate()
        {
            if (m_theWallet != null)
            {
                m_theWallet.OnCurrencyChangeEvent.RemoveListener(OnCurrencyChangeEventHandler);
                m_theWallet = null;
            }

            if (m_theSlot != null)
            {
                m_theSlot.OnCarPurchaseEvent.RemoveListener(OnCarPurchaseEventHandler);
                m_theSlot = null;
            }
        }
        
        public override void OnSelect(bool select)
        {
            base.OnSelect(select);
            
            SelectedGizmo.gameObject.SetActive(select);
        }

        protected override bool WillBeFiltered(string text)
        {
            // Case-insensitive substring match on the asset name, so a name "Turbo" matches the
            // text "tur".
            return Item.name.ToLower().Contains(text.ToLower());
        }

        // eventHandlers
        private void OnCurrencyChangeEventHandler(string _currencyName)
        {
            RefreshUI();
        }

        private void OnCarPurchaseEventHandler(CarType _carId)
        {
            // Purchases of other cars are ignored. Only this row's car changes its locked state.
            if (m_carData != null && m_carData.CarType == _carId)
            {
                RefreshUI();
            }
        }
        // eventHandlers END

        // utils
        private void RefreshUI()
        {
            // purchased
            if (m_carData.Owned.StoredValue)
            {
                // For an owned car, only the upgradeable gizmo can show. The offer and discount
                // gizmos are hidden in both branches.
                LockedGizmo.gameObject.SetActive(false);
                UpgradeableGizmo.gameObject.SetActive(CanUpgradeCar());
                OfferGizmo.gameObject.SetActive(false);
                DiscountLabel.gameObject.SetActive(false);
            }
            // locked
            else
            {
                LockedGizmo.gameObject.SetActive(true);
                UpgradeableGizmo.gameObject.SetActive(false);
                DiscountLabel.text = "0";
                OfferGizmo.gameObject.SetActive(false);
                DiscountLabel.gameObject.SetActive(false);
            }
        }
        // if player can upgrade this car enable upgradeable gizmo
        private bool CanUpgradeCar()
        {
            // Checks brake, then power, then handling, each at its stored level, and stops at the
            // first stat that can be upgraded.
            return CanUpgradeStat(UpgradeType.BRAKE, m_carData.BrakeUpgradeLevel.StoredValue)
                || CanUpgradeStat(UpgradeType.POWER, m_carData.SpeedUpdadeLevel.StoredValue)
                || CanUpgradeStat(UpgradeType.HANDLING, m_carData.HandlingUpgradeLevel.StoredValue);
        }

        private bool CanUpgradeStat(UpgradeType _type, int _level)
        {
            UpgradeLevel upgradeLevel = m_tweaksData.GetUpgradeRequisitesForStatAndLevel(m_carData.CarType, _type, _level);

            // A null requisite entry for this car, stat and level counts as not upgradeable.
            return upgradeLevel != null && upgradeLevel.IsFullFilled(m_theWallet, m_carData, false);
        }
        // utils END
    }
}
