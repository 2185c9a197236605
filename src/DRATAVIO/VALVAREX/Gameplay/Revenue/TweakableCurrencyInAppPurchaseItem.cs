using GameLibrary.Core.App;
using GameLibrary.Revenue.IAP.Addons.Data;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Revenue
{
    /// <summary>
    /// A pack of a currency sold with real money.
    /// </summary>
    public abstract class TweakableCurrencyInAppPurchaseItem : InAppPurchaseItem
    {
        public Sprite Icon;
        public Sprite Image;
        public uint Quantity;
        public uint RealMoneyPrice;

        protected abstract string GetCurrencyToken { get; }

        //-----------------------------------------------------------------------------

        public override uint Price { get { return RealMoneyPrice; } }

        public override string PriceDisplay { get { return RealMoneyPrice.ToString("f2"); } }

        public override bool PurchaseWithRealMoney { get { return true; } }

        public override string QuantityDisplay { get { return Quantity.ToString("N0"); } }

        /// <summary>
        /// Gives the currency; the store has taken the money.
        /// </summary>
        public override bool GivePurchaseImpl()
        {
            return GameApp.Instance.UserMgr.GetCurrentUser.Wallet.EarnOfCurrency(GetCurrencyToken, Quantity);
        }
    }
}
