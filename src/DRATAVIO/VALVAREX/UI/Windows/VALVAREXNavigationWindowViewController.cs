/*
 * Abstract base for navigation windows. On initialize it instantiates NavigationBarPrefab under
 * the window, initializes the bar with WindowId and takes the bar's back input when none is set.
 * It also shows or hides two object lists by internet reachability. It sets the starting state at
 * once and later follows the time backend addon's reachability events. Terminate unsubscribes and
 * destroys the bar before running the base.
 */
using System.Collections.Generic;
using DRATAVIO.VALVAREX.UI.Windows.Components;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Core.Utils;
using GameLibrary.OnLine.Time.Addons;
using GameLibrary.OnLine.Time.Addons.Config;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    public abstract class VALVAREXNavigationWindowViewController : NavigationWindowViewController
    {
        [Header("Navigation")]
        public GameObject NavigationBarPrefab;
        public WindowId WindowId;

        [Header("No Internet")]
        public List<GameObject> ActiveIfInternetGOs;
        public List<GameObject> ActiveIfNoInternetGOs;

        private TimeManagerBackendAddon m_theTimeAddon;
        private TimeManagerBackendAddonConfig m_theTimeAddonCFG;

        protected NavigationBar NavigationBar { get; private set; }


        #region Event Handlers

        protected internal override void OnInitialize()
        {
            base.OnInitialize();

            GameObject instNav = Instantiate(NavigationBarPrefab);
            instNav.transform.SetParent(transform, false);

            NavigationBar = instNav.GetComponent<NavigationBar>();
            NavigationBar.Initialize(WindowId);

            if (InputBack == null)
            {
                // Automatically assign Back Input
                InputBack = NavigationBar.InputBack;
            }

            // With both lists empty the addon stays null, so the call below passes false and
            // changes nothing.
            if (ActiveIfInternetGOs.Count > 0 || ActiveIfNoInternetGOs.Count > 0)
            {
                m_theTimeAddon = GameApp.Instance.GetAddon(TimeManagerBackendAddon.ADDON_TOKEN) as TimeManagerBackendAddon;
                // This assumes the addon is registered. A missing addon makes this line throw.
                m_theTimeAddonCFG = m_theTimeAddon.AddonConfig as TimeManagerBackendAddonConfig;

                m_theTimeAddonCFG.OnReachableOnlineTimeEvent.AddListener(OnReachableOnlineTimeEventHandler);
                m_theTimeAddonCFG.OnNoReachableOnlineTimeEvent.AddListener(OnNoReachableOnlineTimeEventHandler);
            }

            // Sets the starting state now instead of waiting for the first reachability event.
            ChangeInternetStatus(m_theTimeAddon != null && m_theTimeAddon.IsInternetReachable);
        }

        protected internal override void OnTerminate()
        {
            // A non-null config also means the listeners were added.
            if (m_theTimeAddonCFG != null)
            {
                m_theTimeAddonCFG.OnReachableOnlineTimeEvent.RemoveListener(OnReachableOnlineTimeEventHandler);
                m_theTimeAddonCFG.OnNoReachableOnlineTimeEvent.RemoveListener(OnNoReachableOnlineTimeEventHandler);

                m_theTimeAddonCFG = null;
                m_theTimeAddon = null;
            }

            Destroy(NavigationBar.gameObject);
            NavigationBar = null;

            base.OnTerminate();
        }

        #endregion


        #region Listener

        private void OnReachableOnlineTimeEventHandler()
        {
            ChangeInternetStatus(true);
        }

        private void OnNoReachableOnlineTimeEventHandler()
        {
            ChangeInternetStatus(false);
        }

        private void ChangeInternetStatus(bool _reachable)
        {
            // For example, with _reachable false every ActiveIfInternetGOs entry is hidden and
            // every ActiveIfNoInternetGOs entry is shown.
            foreach (GameObject go in ActiveIfInternetGOs)
            {
                go.SetActive(_reachable);
            }

            foreach (GameObject go in ActiveIfNoInternetGOs)
            {
                go.SetActive(!_reachable);
            }
        }

        #endregion
    }
}
