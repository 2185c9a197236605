using System;
using DRATAVIO.VALVAREX.Analytics.Data;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.SaveGame.Data;
using GameLibrary.Core.App;

namespace DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUnlock
{
    /// <summary>
    /// The prices of a car in blueprints, soft and hard currency; a price of 0 means the car is not
    /// sold that way.
    /// </summary>
    [Serializable]
    public class CarUnlockRequirement
    {
        public CarType Car;
        public uint Blueprints;
        public uint SoftCurrency;
        public uint HardCurrency;

        //-----------------------------------------------------------------------------

        public uint GetPrice( PriceType _priceType )
        {
            switch (_priceType)
            {
                case PriceType.BLUEPRINT: return Blueprints;
                case PriceType.SOFT_CURRENCY: return SoftCurrency;
                default: return HardCurrency;
            }
        }

        public bool CanPurchase( PriceType _priceType )
        {
            uint price = GetPrice(_priceType);
            return price > 0 && Wallet.HasOfCurrencyAtLeast(GetCurrencyName(_priceType), price);
        }

        /// <summary>
        /// Takes the price from the wallet, makes the car owned, tells the slot, logs the purchase
        /// and saves; without the price it changes nothing and returns false.
        /// </summary>
        public bool Purchase( PriceType _priceType, string _priceLabelText, string _discount )
        {
            if (!CanPurchase(_priceType))
            {
                return false;
            }

            GameApp app = GameApp.Instance;
            VALVAREXSlot slot = app.UserMgr.GetCurrentUser.GetCurrentSlot<VALVAREXSlot>();
            string currency = GetCurrencyName(_priceType);

            Wallet.SpendOfCurrency(currency, GetPrice(_priceType));
            slot.GetCarData(Car).Owned.StoredValue = true;
            slot.OnCarPurchaseEvent.Invoke(Car);
            new CarBoughtAnalyticsAction(Car, currency, _priceLabelText, _discount).Send();
            app.RequestSaveGame();
            return true;
        }

        //-----------------------------------------------------------------------------

        private static VALVAREXWallet Wallet
        {
            get { return (VALVAREXWallet)GameApp.Instance.UserMgr.GetCurrentUser.Wallet; }
        }

        private string GetCurrencyName( PriceType _priceType )
        {
            switch (_priceType)
            {
                case PriceType.BLUEPRINT: return VALVAREXWallet.GetBlueprintCurrencyName(Car);
                case PriceType.SOFT_CURRENCY: return "Soft";
                default: return "Hard";
            }
        }
    }
}
