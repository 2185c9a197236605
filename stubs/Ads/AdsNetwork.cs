// Stand-in for the ads network SDK the ads addon talks to (the network can't be reached here): a rewarded video is available or not, showing one completes it, banners load, show and hide.
using System;
using UnityEngine;

namespace AdsSdk
{
    /// <summary>
    /// The ads network: whether a rewarded video is ready (environment variable
    /// ADS_VIDEO_AVAILABLE, "0" or "false" for none; available by default, never while the
    /// internet is unreachable), and the banner of each placement, loaded and shown or not.
    /// </summary>
    public static class AdsNetwork
    {
        public static bool VideoAvailable
        {
            get
            {
                string value = Environment.GetEnvironmentVariable("ADS_VIDEO_AVAILABLE");
                return (value == null || (value != "0" && !value.Equals("false", StringComparison.OrdinalIgnoreCase)))
                    && Application.internetReachability != NetworkReachability.NotReachable;
            }
        }

        /// <summary>
        /// The placement whose banner shows, or null.
        /// </summary>
        public static string ShownBanner { get; private set; }

        public static string LoadedBanner { get; private set; }

        /// <summary>
        /// Plays a rewarded video to its end and then rewards; false when none is ready.
        /// </summary>
        public static bool ShowRewardedVideo( string _placement, Action _onRewarded )
        {
            if (!VideoAvailable)
            {
                return false;
            }
            Debug.Log("ads: rewarded video watched for " + _placement);
            _onRewarded();
            return true;
        }

        public static void LoadBanner( string _placement )
        {
            LoadedBanner = _placement;
        }

        public static void ShowBanner( string _placement )
        {
            if (LoadedBanner == _placement)
            {
                ShownBanner = _placement;
                Debug.Log("ads: banner " + _placement + " shown");
            }
        }

        public static void HideBanner( string _placement )
        {
            if (ShownBanner == _placement)
            {
                ShownBanner = null;
                Debug.Log("ads: banner " + _placement + " hidden");
            }
        }
    }
}
