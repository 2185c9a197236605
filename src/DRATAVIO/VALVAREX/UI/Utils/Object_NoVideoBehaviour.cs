/*
 * Shows or hides GameObjects depending on whether a rewarded video can be watched now. The ads
 * addon must report it can show a video, and the current user's reward data must allow the daily
 * video. The addon and user data are fetched once in Awake. The state is evaluated only on each
 * enable, with no polling, so it stays fixed while the object remains enabled.
 */
using GameLibrary.Core.App;
using GameLibrary.Core.Modules.SaveGame.Backend;
using GameLibrary.Core.Utils;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using GameLibrary.OnLine.Time.Addons;
using GameLibrary.Revenue.Ads.Addons;
using GameLibrary.Revenue.Ads.Addons.Config;
using GameLibrary.Revenue.Ads.Backend;
using GameLibrary.Revenue.Ads.Backend.Config;
using GameLibrary.Revenue.Ads.IronSource.Addons;
using GameLibrary.Revenue.Ads.IronSource.Addons.Backend;
using GameLibrary.Revenue.Ads.IronSource.Backend;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Utils
{
    public class Object_NoVideoBehaviour : MonoBehaviour
    {
        public GameObject[] targetObject;

        /// <summary>
        /// True shows the objects when no video is available; false shows them only when one is.
        /// </summary>
        public bool ActivateWithNoVideo = true;

        RewardAddonUserData m_theUserData;
        IronSourceRevenueAdsAddon m_theAdsAddon;
        

        /// <summary>
        /// Reports false when the ads addon or the reward user data is missing, which puts the
        /// objects in their no-video state.
        /// </summary>
        private bool CanWatchVideoRewardAvailable
        {
            get
            {
                if (m_theAdsAddon == null)
                    return false;

                return (m_theAdsAddon.CanShowVideo && m_theUserData != null && m_theUserData.CanUseDailyVideo);
            }
        }
        void Awake()
        {
            GameApp theApp = Singleton<GameApp>.Instance;

            m_theUserData = theApp.UserMgr.GetCurrentUser.GetAddonData(RewardBackendAddon.ADDON_TOKEN) as RewardAddonUserData;

            // The as-cast yields null for any addon that is not the IronSource type.
            m_theAdsAddon = theApp.GetAddon<GameLibrary.Revenue.Ads.Addons.Interfaces.IRevenueAdsAddon>(IronSourceBackendAddon.ADDON_TOKEN) as IronSourceRevenueAdsAddon;
        }

        /// <summary>
        /// The addons are looked up in Awake, so even the first enable checks the real state.
        /// </summary>
        void OnEnable()
        {
            CheckObjectsState();
        }

        void EnableObjects(bool enable)
        {
            for (int i = 0; i < targetObject.Length; i++)
            {
                targetObject[i].SetActive(enable);
            }
        }

        void CheckObjectsState()
        {
            if (ActivateWithNoVideo)
            {
                // Example: addon present and CanShowVideo true, but the daily video used, gives
                // false, so with the default true the objects are shown.
                EnableObjects(!CanWatchVideoRewardAvailable);
            }
            else
            {
                EnableObjects(CanWatchVideoRewardAvailable);
            }   
        }
    }
}
