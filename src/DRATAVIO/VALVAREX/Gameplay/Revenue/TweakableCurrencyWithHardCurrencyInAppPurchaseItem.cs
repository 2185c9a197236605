using GameLibrary.Revenue.IAP.Addons.Data;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Revenue
{
    /// <summary>
    /// A pack of Amount of a currency sold for hard currency; PurchaseWithIcon is the hard
    /// currency's icon on its buy button.
    /// </summary>
    public abstract class TweakableCurrencyWithHardCurrencyInAppPurchaseItem : CurrencyWithHardCurrencyInAppPurchaseItem
    {
        public Sprite Icon;
        public Sprite Image;
        public Sprite PurchaseWithIcon;
        public uint Amount;

        protected override uint Quantity { get { return Amount; } }
    }
}
