/*
 * Abstract base for popup windows, with internet handling like the navigation base but an optional
 * navigation bar. If NavigationBarPrefab is set, initialize instantiates it under the popup,
 * initializes it with WindowId and takes its back input when none is set. The two object lists
 * follow the time backend addon's reachability, set at once and then again on each event.
 * Terminate unsubscribes, destroys any bar, then runs the base.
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
using UnityEngine.UI;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    public abstract class VALVAREXPopupWindowViewController : PopupWindowViewController
    {
        [Header("Navigation")]
        public GameObject NavigationBarPrefab;
        public WindowId WindowId;

        /// <summary>
        /// Neither list may be null, since OnInitialize reads their Count.
        /// </summary>
        [Header("No Internet")] 
        public List<GameObject> ActiveIfInternetGOs;
        public List<GameObject> ActiveIfNoInternetGOs;
        
        private TimeManagerBackendAddon m_theTimeAddon;
        private TimeManagerBackendAddonConfig m_theTimeAddonCFG;
        

        /// <summary>
        /// Stays null when no prefab is assigned, so subclasses must check it before use.
        /// </summary>
        protected NavigationBar NavigationBar { get; private set; }
        
        #region Event Handlers
       
        protected internal override void OnInitialize()
        {
            base.OnInitialize();
            // Unity object truthiness means an unassigned or destroyed prefab skips both the bar
            // and the back-input fallback.
            if (NavigationBarPrefab)
            {
                GameObject instNav = Instantiate(NavigationBarPrefab);
                instNav.transform.SetParent(transform, false);
            
                NavigationBar = instNav.GetComponent<NavigationBar>();
                NavigationBar.Initialize(WindowId);
            
                if (InputBack == null)
                {
                    // Automatically assign Back Input
                    InputBack = NavigationBar.InputBack;
                }   
            }

            // The addon is looked up only when some object depends on reachability. Otherwise it
            // stays null and the call below passes false to empty lists.
            if (ActiveIfInternetGOs.Count > 0 || ActiveIfNoInternetGOs.Count > 0)
            {
                m_theTimeAddon = GameApp.Instance.GetAddon(TimeManagerBackendAddon.ADDON_TOKEN) as TimeManagerBackendAddon;
                // A missing addon, or a config of another type, makes these lines throw.
                m_theTimeAddonCFG = m_theTimeAddon.AddonConfig as TimeManagerBackendAddonConfig;
                
                m_theTimeAddonCFG.OnReachableOnlineTimeEvent.AddListener(OnReachableOnlineTimeEventHandler);
                m_theTimeAddonCFG.OnNoReachableOnlineTimeEvent.AddListener(OnNoReachableOnlineTimeEventHandler);
            }
            
            ChangeInternetStatus(m_theTimeAddon != null && m_theTimeAddon.IsInternetReachable);
        }

        protected internal override void OnTerminate()
        {
            if (m_theTimeAddonCFG != null)
            {
                m_theTimeAddonCFG.OnReachableOnlineTimeEvent.RemoveListener(OnReachableOnlineTimeEventHandler);
                m_theTimeAddonCFG.OnNoReachableOnlineTimeEvent.RemoveListener(OnNoReachableOnlineTimeEventHandler);
                
                m_theTimeAddonCFG = null;
                m_theTimeAddon = null;
            }

            // This check is needed because the bar is optional here.
            if (NavigationBar != null)
            {
                Destroy(NavigationBar.gameObject);
                NavigationBar = null;
            }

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
            // Each object in ActiveIfInternetGOs mirrors _reachable, and each in
            // ActiveIfNoInternetGOs takes its inverse.
            foreach (var go in ActiveIfInternetGOs)
            {
                go.SetActive(_reachable);
            }
            
            foreach (var go in ActiveIfNoInternetGOs)
            {
                go.SetActive(!_reachable);
            }
        }
        #endregion
    }
}
