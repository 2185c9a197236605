/*
 * Like the internet-only button behaviour, but the poll makes buttons interactable only when the
 * device is reachable and the current user's reward data still allows the daily video. Enabling
 * first applies a reachability-only state, then subscribes to the time addon's events, fetches the
 * reward user data and starts a half-second realtime poll. Disabling stops the poll and removes
 * the listeners. The reachable event sets the buttons interactable without the video check, and
 * the combined test takes over again on the next poll tick.
 */
using System.Collections;
using GameLibrary.Core.App;
using GameLibrary.Core.Modules.SaveGame.Backend;
using GameLibrary.Core.Utils;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using GameLibrary.OnLine.Time.Addons;
using GameLibrary.OnLine.Time.Addons.Config;
using UnityEngine;
using UnityEngine.UI;

namespace DRATAVIO.VALVAREX.UI.Utils
{
    public class Buttons_NoInternetVideoRewardBehaviour : MonoBehaviour
    {
        public Button[] targetButtons;

        TimeManagerBackendAddonConfig m_theTimeAddonCfg;
        /// <summary>
        /// Read by CheckVideoRewardAvailable, so it has to be fetched in Initialize before the poll
        /// reads it.
        /// </summary>
        RewardAddonUserData m_theUserData;

        bool checkInternetConexion = true;

        public void Initialize(GameApp _theApp)
        {
            TimeManagerBackendAddon theTimeAddon = _theApp.GetAddon<GameLibrary.Core.Addons.Interfaces.IBackendAddon>(TimeManagerBackendAddon.ADDON_TOKEN) as TimeManagerBackendAddon;

            if (theTimeAddon != null)
            {
                m_theTimeAddonCfg = (TimeManagerBackendAddonConfig)theTimeAddon.AddonConfig;
                m_theTimeAddonCfg.OnNoReachableOnlineTimeEvent.AddListener(OnNoReachableOnlineTimeEventHandler);
                m_theTimeAddonCfg.OnReachableOnlineTimeEvent.AddListener(OnReachableOnlineTimeEventHandler);
            }

            GameApp theApp= Singleton<GameApp>.Instance;
            // The as-cast leaves this null when the user's data for the reward token is of another
            // type.
            m_theUserData = theApp.UserMgr.GetCurrentUser.GetAddonData(RewardBackendAddon.ADDON_TOKEN) as RewardAddonUserData;

            checkInternetConexion = true;
            // StartCoroutine runs the first loop pass at once, so the combined test replaces
            // OnEnable's reachability-only state straight away.
            StartCoroutine("CheckButtonsState");
        }

        public void Terminate()
        {
            checkInternetConexion = false;
            StopAllCoroutines();

            if (m_theTimeAddonCfg != null)
            {
                m_theTimeAddonCfg.OnReachableOnlineTimeEvent.RemoveListener(OnReachableOnlineTimeEventHandler);
                m_theTimeAddonCfg.OnNoReachableOnlineTimeEvent.RemoveListener(OnNoReachableOnlineTimeEventHandler);
                m_theTimeAddonCfg = null;
            }
        }

        public bool CheckInternetConnection()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        public bool CheckVideoRewardAvailable()
        {
            // Returns the daily-video flag unchanged.
            if (m_theUserData.CanUseDailyVideo)
            {
                return true;
            }
            return false;
        }

        public void EnableButtons(bool enable)
        {
            for (int i = 0; i < targetButtons.Length; i++)
            {
                targetButtons[i].interactable = enable;
            }
        }

        void OnEnable()
        {
            // Runs before Initialize fetches the reward data, so this first pass checks
            // reachability only.
            EnableButtons(CheckInternetConnection());
            Initialize(Singleton<GameApp>.Instance);
        }

        void OnDisable() { Terminate(); }

        void Start() { }

        IEnumerator CheckButtonsState()
        {
            while (checkInternetConexion)
            {
                // Example: online but the daily video already used gives true && false, so the
                // buttons turn off.
                EnableButtons(CheckInternetConnection() && CheckVideoRewardAvailable());
                yield return new WaitForSecondsRealtime(0.5f);
            }
        }

        private void OnNoReachableOnlineTimeEventHandler()
        {
            EnableButtons(false);
        }

        private void OnReachableOnlineTimeEventHandler()
        {
            EnableButtons(true);
        }

    }
}
