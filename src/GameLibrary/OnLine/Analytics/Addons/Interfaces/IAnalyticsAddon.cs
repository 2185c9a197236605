/*
 * Defines what an addon must offer to report named events, optionally with parameters, and
 * purchase revenue.
 */
namespace GameLibrary.OnLine.Analytics.Addons.Interfaces
{
    using System.Collections.Generic;
    using GameLibrary.Core.Addons.Interfaces;

    public interface IAnalyticsAddon : IAddon
    {
        void SendEvent(string _eventName);
        void SendEvent(string _eventName, Dictionary<string, object> _params);

        void SendRevenueEvent(string _storeProductId, int _quantity, float _realPrice);
        /// <summary>
        /// Adds the purchase token and receipt signature to the basic revenue report.
        /// </summary>
        void SendRevenueEvent(string _storeProductId, int _quantity, float _realPrice, string _purchaseToken, string _receiptSignature);
        /// <summary>
        /// Also takes a revenue type and extra parameters.
        /// </summary>
        void SendRevenueEvent(string _storeProductId, int _quantity, float _realPrice, string _purchaseToken, string _receiptSignature, string _revenueType, Dictionary<string, object> _params);
    }
}
