/*
 * Logs analytics events instead of sending them to a service. Every overload ends in the
 * two-argument SendEvent, which writes one Debug.Log line. Shorter overloads fill the arguments
 * they lack with null or an empty dictionary. Revenue is logged as an event named revenue, with
 * product, quantity, price and type added to the caller's parameters.
 */
using System.Collections.Generic;
using System.Linq;
using GameLibrary.Core.Addons;
using GameLibrary.OnLine.Analytics.Addons.Interfaces;
using UnityEngine;

namespace GameLibrary.OnLine.Analytics.Addons
{
    /// <summary>
    /// Analytics addon that writes each event with its parameters to the log, as no analytics
    /// service is reached from here.
    /// </summary>
    [CreateAssetMenu( menuName = "Game Library/OnLine/Log Analytics Addon" )]
    public class LogAnalyticsAddon : Addon, IAnalyticsAddon
    {
        public const string ADDON_TOKEN = "LogAnalyticsAddon";

        public override string Token { get { return ADDON_TOKEN; } }

        //-----------------------------------------------------------------------------

        public void SendEvent( string _eventName )
        {
            SendEvent(_eventName, new Dictionary<string, object>());
        }

        public void SendEvent( string _eventName, Dictionary<string, object> _params )
        {
            // Each parameter adds a space and key=value. For example, gacha_claimed with gacha_id
            // 7 and double true logs "analytics: gacha_claimed gacha_id=7 double=True". A null
            // value prints as nothing after the equals sign.
            Debug.Log("analytics: " + _eventName + string.Concat(_params.Select(p => " " + p.Key + "=" + p.Value)));
        }

        public void SendRevenueEvent( string _storeProductId, int _quantity, float _realPrice )
        {
            SendRevenueEvent(_storeProductId, _quantity, _realPrice, null, null, null, new Dictionary<string, object>());
        }

        public void SendRevenueEvent( string _storeProductId, int _quantity, float _realPrice, string _purchaseToken, string _receiptSignature )
        {
            SendRevenueEvent(_storeProductId, _quantity, _realPrice, _purchaseToken, _receiptSignature, null, new Dictionary<string, object>());
        }

        public void SendRevenueEvent( string _storeProductId, int _quantity, float _realPrice, string _purchaseToken, string _receiptSignature, string _revenueType, Dictionary<string, object> _params )
        {
            // Copies the caller's dictionary, which stays unchanged. The initializer adds each
            // key, so a caller dictionary that already holds one of these four keys makes it
            // throw. The purchase token and receipt signature are not logged.
            Dictionary<string, object> parameters = new Dictionary<string, object>(_params)
            {
                { "product", _storeProductId },
                { "quantity", _quantity },
                { "price", _realPrice },
                { "type", _revenueType }
            };
            SendEvent("revenue", parameters);
        }
    }
}
