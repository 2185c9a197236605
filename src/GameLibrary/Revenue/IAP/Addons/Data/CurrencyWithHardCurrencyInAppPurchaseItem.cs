/*
 * Base for store items paid in the wallet's "Hard" currency instead of real money; subclasses name
 * the granted currency token and amount, and GivePurchaseImpl exchanges one for the other in the
 * current user's wallet.
 */
using GameLibrary.Core.App;
using GameLibrary.Core.SaveGame.Data;
using GameLibrary.Core.Utils;
using UnityEngine;

namespace GameLibrary.Revenue.IAP.Addons.Data
{
    public abstract class CurrencyWithHardCurrencyInAppPurchaseItem : InAppPurchaseItem
    {
        public uint HardCurrencyPrice;
        protected abstract string GetCurrencyToken { get; }
        protected abstract uint Quantity { get; }

        public override uint Price
        {
            get
            {
                return HardCurrencyPrice;
            }
        }

        public override string PriceDisplay
        {
            get
            {
                return HardCurrencyPrice.ToString();
            }
        }

        public override bool PurchaseWithRealMoney
        {
            get
            {
                return false;
            }
        }

        public override string QuantityDisplay
        {
            get
            {
                // "N0" adds group separators and no decimals, so 1500 shows as "1,500" under an
                // en-US culture.
                return Quantity.ToString("N0");
            }
        }

        public override bool GivePurchaseImpl()
        {
            if(Singleton<GameApp>.IsInstanceValid)
            {
                UserWallet userWallet = Singleton<GameApp>.Instance.UserMgr.GetCurrentUser.Wallet;
                // The grant runs only after the spend succeeds, so a balance too low for the price
                // grants nothing.
                if (userWallet.SpendOfCurrency("Hard", HardCurrencyPrice))
                {
                    return userWallet.EarnOfCurrency(GetCurrencyToken, Quantity);
                }
            }
            // Also reached when no valid GameApp instance exists.
            return false;
        }
    }
}
