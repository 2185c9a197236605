namespace GameLibrary.Revenue.IAP.Addons.Data
{
    /// <summary>
    /// A product sold with real money for a limited time: the offer ends OfferHours after the
    /// user first sees it.
    /// </summary>
    public abstract class TimeLimitedInAppPurchaseItem : InAppPurchaseItem
    {
        public uint RealMoneyPrice;
        public int OfferHours;

        //-----------------------------------------------------------------------------

        public override uint Price { get { return RealMoneyPrice; } }

        public override string PriceDisplay { get { return RealMoneyPrice.ToString("f2"); } }

        public override bool PurchaseWithRealMoney { get { return true; } }
    }
}
