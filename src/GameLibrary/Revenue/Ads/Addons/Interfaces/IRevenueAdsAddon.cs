using System;
using GameLibrary.Core.Addons.Interfaces;

namespace GameLibrary.Revenue.Ads.Addons.Interfaces
{
    /// <summary>
    /// An ads service of the app: it shows rewarded videos, and fetches, shows and hides the
    /// banner of a placement for the screen that asks (its token).
    /// </summary>
    public interface IRevenueAdsAddon : IAddon
    {
        bool CanShowVideo { get; }

        /// <summary>
        /// Shows a rewarded video; _onCompleted runs only once it was watched to its end. False
        /// when none could be shown.
        /// </summary>
        bool ShowIncentivizedVideo( string _placement, Action _onCompleted );

        void RequestFetchBannerAd( BannerPlacement _placement, string _token );

        void RequestShowBannerAd( BannerPlacement _placement, string _token );

        void RequestHideBannerAd( bool _refresh, BannerPlacement _placement, string _token );
    }
}
