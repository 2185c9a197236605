using GameLibrary.Core.Addons.Interfaces;

namespace GameLibrary.Revenue.Ads.Addons.Interfaces
{
    /// <summary>
    /// An ads service of the app: it fetches, shows and hides the banner of a placement for the
    /// screen that asks (its token).
    /// </summary>
    public interface IRevenueAdsAddon : IAddon
    {
        void RequestFetchBannerAd( BannerPlacement _placement, string _token );

        void RequestShowBannerAd( BannerPlacement _placement, string _token );

        void RequestHideBannerAd( bool _refresh, BannerPlacement _placement, string _token );
    }
}
