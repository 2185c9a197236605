using System;
using System.Collections.Generic;
using GameLibrary.Core.Addons;
using GameLibrary.Revenue.IAP.Addons.Data;

namespace GameLibrary.Revenue.IAP.SaveGame.Data
{
    /// <summary>
    /// The in-app data saved with the user: each time-limited offer, ending OfferHours after it is
    /// first asked for, and whether its last chance was used.
    /// </summary>
    [Serializable]
    public class RevenueInAppAddonUserData : AddonData
    {
        [Serializable]
        public class LimitedTimeOffer
        {
            public string ProductName;
            public DateTime EndTime;
            public bool LastChanceConsumed;
        }

        public List<LimitedTimeOffer> LimitedTimeOffers = new List<LimitedTimeOffer>();

        //-----------------------------------------------------------------------------

        /// <summary>
        /// The end of the product's offer, in UTC.
        /// </summary>
        public DateTime GetLimitedTimeOffer( TimeLimitedInAppPurchaseItem _product )
        {
            return GetOffer(_product).EndTime;
        }

        public bool CanOfferLastChance( TimeLimitedInAppPurchaseItem _product )
        {
            return !GetOffer(_product).LastChanceConsumed;
        }

        public void ConsumeLastChance( TimeLimitedInAppPurchaseItem _product )
        {
            GetOffer(_product).LastChanceConsumed = true;
        }

        //-----------------------------------------------------------------------------

        private LimitedTimeOffer GetOffer( TimeLimitedInAppPurchaseItem _product )
        {
            LimitedTimeOffer offer = LimitedTimeOffers.Find(o => o.ProductName == _product.ProductName);
            if (offer == null)
            {
                offer = new LimitedTimeOffer { ProductName = _product.ProductName, EndTime = DateTime.UtcNow.AddHours(_product.OfferHours) };
                LimitedTimeOffers.Add(offer);
            }
            return offer;
        }
    }
}
