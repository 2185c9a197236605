using System;
using AdsSdk;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Addons;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Revenue.Ads.Addons.Config;
using GameLibrary.Revenue.Ads.Addons.Interfaces;
using UnityEngine;

namespace GameLibrary.Revenue.Ads.IronSource.Addons
{
    /// <summary>
    /// The ads network's rewarded videos and banners. A banner is loaded, shown and hidden under
    /// the token of the screen that asks. A rewarded video asked for when none is ready raises the
    /// config's nothing-to-show event, which the game answers with the no-videos popup (P403).
    /// </summary>
    [CreateAssetMenu( menuName = "Game Library/Revenue/IronSource Ads Addon" )]
    public class IronSourceRevenueAdsAddon : IronSourceBackendAddon, IRevenueAdsAddon
    {
        public bool CanShowVideo { get { return AdsNetwork.VideoAvailable; } }

        //-----------------------------------------------------------------------------

        protected internal override void Initialize( GameApp _app )
        {
            base.Initialize(_app);
            ((RevenueAdsAddonConfig)Config).OnIncentivizedAdNothing2ShowEvent.AddListener(_reason =>
                ((UIBackendAddon)_app.GetAddon<IBackendAddon>(UIBackendAddon.ADDON_TOKEN)).WindowManager.NavigateTo(WindowId.P403_Error));
        }

        public bool ShowIncentivizedVideo( string _placement, Action _onCompleted )
        {
            if (AdsNetwork.ShowRewardedVideo(_placement, _onCompleted))
            {
                return true;
            }
            ((RevenueAdsAddonConfig)Config).OnIncentivizedAdNothing2ShowEvent.Invoke("Incentivized Ad not ready");
            return false;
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
