using System;
using GameLibrary.Core.Addons;
using UnityEngine;
using UnityEngine.Events;

namespace GameLibrary.Revenue.Ads.Addons.Config
{
    /// <summary>
    /// Events of an ads addon: raised with a reason when a rewarded video was asked for and none
    /// is ready.
    /// </summary>
    [CreateAssetMenu( menuName = "Game Library/Revenue/Ads Addon Config" )]
    public class RevenueAdsAddonConfig : AddonConfig
    {
        [Serializable]
        public class NothingToShowEvent : UnityEvent<string>
        {
        }

        public NothingToShowEvent OnIncentivizedAdNothing2ShowEvent = new NothingToShowEvent();
    }
}
