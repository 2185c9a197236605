/*
 * Shows or hides a set of GameObjects from network reachability; DeactivateWithNoInternet chooses
 * whether being online means shown (true) or hidden (false). Each enable sets the state at once,
 * subscribes to the time addon's reachable and unreachable events and starts a half-second
 * realtime poll. Each disable stops the poll and removes the listeners. Event handlers and the
 * poll write the same active flags, so the poll's next reachability reading replaces an event's
 * result within half a second.
 */
using GameLibrary.Core.App;
using GameLibrary.Core.Utils;
using GameLibrary.OnLine.Time.Addons;
using GameLibrary.OnLine.Time.Addons.Config;
using System.Collections;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Utils
{
    public class Object_NoInternetBehaviour : MonoBehaviour
    {
        /// <summary>
        /// EnableObjects dereferences every slot. If this component's own GameObject were listed,
        /// hiding it would fire OnDisable and stop the tracking.
        /// </summary>
        public GameObject[] targetObject;
        /// <summary>
        /// Example with false: offline makes CheckInternetConnection false, so EnableObjects(true)
        /// shows the objects, and going online hides them.
        /// </summary>
        public bool DeactivateWithNoInternet = true;

        /// <summary>
        /// Kept so Terminate removes exactly the listeners Initialize added; null when no time
        /// addon exists.
        /// </summary>
        TimeManagerBackendAddonConfig m_theTimeAddonCfg;
        /// <summary>
        /// Stays false until OnEnable runs Initialize, and turns false again on each disable.
        /// </summary>
        bool checkInternetConexion = false;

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
            // Started by name, so the string must match the coroutine method exactly.
            StartCoroutine("CheckObjectsState");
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
        public void EnableObjects(bool enable)
        {
            for (int i = 0; i < targetObject.Length; i++)
            {
                targetObject[i].SetActive(enable);
            }
        }
        /// <summary>
        /// Sets state right away on enable and starts tracking connectivity again, as Initialize
        /// is undone by each disable.
        /// </summary>
        void OnEnable()
        {
            if (DeactivateWithNoInternet)
            {
                EnableObjects(CheckInternetConnection());
            }
            else
            {
                EnableObjects(!CheckInternetConnection());
            }
            Initialize(Singleton<GameApp>.Instance);
        }
        void Start() { }

        IEnumerator CheckObjectsState()
        {
            while (checkInternetConexion)
            {
                if (DeactivateWithNoInternet)
                {
                    EnableObjects(CheckInternetConnection());
                }
                else
                {
                    EnableObjects(!CheckInternetConnection());
                }
                yield return new WaitForSecondsRealtime(0.5f);
            }
        }

        void OnDisable() { Terminate(); }

        private void OnNoReachableOnlineTimeEventHandler()
        {
            // With the default true this passes false, hiding the objects when online time becomes
            // unreachable.
            EnableObjects(!DeactivateWithNoInternet);
        }

        private void OnReachableOnlineTimeEventHandler()
        {
            EnableObjects(DeactivateWithNoInternet);
        }

    }
}
