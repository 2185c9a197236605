/*
 * Keeps a set of buttons interactable only while the device reports some network reachability.
 * Each enable subscribes to the online-time addon's reachable and unreachable events and starts a
 * coroutine that re-polls reachability every half second. Each disable stops the poll and removes
 * the listeners. The events and the poll write the same interactable flags, so whichever runs last
 * wins until the next poll.
 */
using GameLibrary.Core.App;
using GameLibrary.Core.Utils;
using GameLibrary.OnLine.Time.Addons;
using GameLibrary.OnLine.Time.Addons.Config;
using UnityEngine;
using UnityEngine.UI;

namespace DRATAVIO.VALVAREX.UI.Utils
{
    public class Buttons_NoInternetBehaviour : MonoBehaviour
    {

        /// <summary>
        /// EnableButtons dereferences every slot, so each entry needs an assigned button.
        /// </summary>
        public Button[] targetButtons;
        /// <summary>
        /// Cached so Terminate can remove the same listeners Initialize added; stays null when no
        /// time addon is found.
        /// </summary>
        TimeManagerBackendAddonConfig m_theTimeAddonCfg;
        /// <summary>
        /// Loop guard for CheckButtonsState, cleared by Terminate before the coroutines are
        /// stopped.
        /// </summary>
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

            checkInternetConexion = true;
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
            // Any reachability other than NotReachable counts as online, whether carrier data or
            // local area network.
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        public void EnableButtons(bool enable) {
            for (int i = 0; i < targetButtons.Length; i++) {
                    targetButtons[i].interactable = enable;
            }
        }

        void OnEnable()
        {
            // Every enable re-subscribes, and OnDisable's Terminate removes the listeners, so
            // paired enable and disable calls do not stack handlers.
            Initialize(Singleton<GameApp>.Instance);
            EnableButtons(CheckInternetConnection());
        }
        void Start() { }

        System.Collections.IEnumerator CheckButtonsState()
        {
            while (checkInternetConexion)
            {
                EnableButtons(CheckInternetConnection());
                // A realtime wait keeps the half-second pace even when Time.timeScale is zero.
                yield return new WaitForSecondsRealtime(0.5f);
            }
        }

        void OnDisable() { Terminate(); }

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
