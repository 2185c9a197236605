using System;
using GameLibrary.Core.Addons;
using GameLibrary.Revenue.IAP.Addons.Data;
using UnityEngine;
using UnityEngine.Events;

namespace GameLibrary.Revenue.IAP.Addons.Config
{
    /// <summary>
    /// Events of the in-app addon: raised when the offer of a time-limited product ends.
    /// </summary>
    [CreateAssetMenu( menuName = "Game Library/Revenue/In-App Addon Config" )]
    public class RevenueInAppBackendAddonConfig : AddonConfig
    {
        [Serializable]
        public class TimeLimitedProductEvent : UnityEvent<TimeLimitedInAppPurchaseItem>
        {
        }

        public TimeLimitedProductEvent OnTimeLimitedProductExpiredEvent = new TimeLimitedProductEvent();
    }
}
