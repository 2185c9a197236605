using System;
using AdsSdk;
using GameLibrary.Revenue.Ads.Addons.Interfaces;
using UnityEngine;

namespace GameLibrary.Revenue.Ads.IronSource.Addons
{
    /// <summary>
    /// The ads network's rewarded videos and banners. A banner is loaded, shown and hidden under
    /// the token of the screen that asks.
    /// </summary>
    [CreateAssetMenu( menuName = "Game Library/Revenue/IronSource Ads Addon" )]
    public class IronSourceRevenueAdsAddon : IronSourceBackendAddon, IRevenueAdsAddon
    {
        public bool CanShowVideo { get { return AdsNetwork.VideoAvailable; } }

        //-----------------------------------------------------------------------------

        public bool ShowIncentivizedVideo( string _placement, Action _onCompleted )
        {
            return AdsNetwork.ShowRewardedVideo(_placement, _onCompleted);
        }

        public void RequestFetchBannerAd( BannerPlacement _placement, string _token )
        {
            AdsNetwork.LoadBanner(_token);
        }

        public void RequestShowBannerAd( BannerPlacement _placement, string _token )
        {
            AdsNetwork.ShowBanner(_token);
        }

        public void RequestHideBannerAd( bool _refresh, BannerPlacement _placement, string _token )
        {
            AdsNetwork.HideBanner(_token);
            if (_refresh)
            {
                AdsNetwork.LoadBanner(_token);
            }
        }
    }
}
