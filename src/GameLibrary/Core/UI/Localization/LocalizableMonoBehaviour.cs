/*
 * Base for components that re-translate themselves whenever the translation manager reports a
 * change. OnEnable fetches the manager from the UI backend addon and subscribes; OnDisable
 * unsubscribes and clears it, so a disabled component gets no callbacks. Subclasses supply
 * DoTranslateImpl and choose whether enabling also translates at once.
 */
using GameLibrary.Core.App;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.UI.Addons;
using UnityEngine;

namespace GameLibrary.Core.UI.Localization
{
    public abstract class LocalizableMonoBehaviour : MonoBehaviour
    {
        /// <summary>
        /// When true, OnEnable translates right after subscribing; otherwise the first translation
        /// waits for a change event.
        /// </summary>
        protected abstract bool AutoTranslateOnEnable { get; }
        protected abstract void DoTranslateImpl();

        protected TranslationManager TranslationMgr { get; private set; }

        protected virtual void OnEnable()
        {
            if (GameApp.IsInstanceValid)
            {
                // If the addon is missing or not a UIBackendAddon, the manager stays unset and
                // nothing subscribes.
                UIBackendAddon backendAddon = GameApp.Instance.GetAddon<IBackendAddon>(UIBackendAddon.ADDON_TOKEN) as UIBackendAddon;
                
                if (backendAddon != null)
                {
                    TranslationMgr = backendAddon.TranslationMgr;
                    AddListener();
                    
                    if (AutoTranslateOnEnable)
                    {
                        DoTranslateImpl();
                    }
                }
            }
        }

        protected virtual void OnDisable()
        {
            if (TranslationMgr != null)
            {
                RemoveListener();
                TranslationMgr = null;
            }
        }

        /// <summary>
        /// Handler for the change event: it moves the subscription to the manager passed in before
        /// translating, so later events come from that manager.
        /// </summary>
        private void DoTranslate(TranslationManager _translationMgr)
        {
            // remove old listener
            RemoveListener();
            
            // assign new translation and add a listener to it
            TranslationMgr = _translationMgr;
            AddListener();
            
            // perform translation
            DoTranslateImpl();
        }

        private void AddListener()
        {
            if (TranslationMgr != null)
            {
                TranslationMgr.OnChangeTranlationEvent.AddListener(DoTranslate);
            }
        }

        private void RemoveListener()
        {
            if (TranslationMgr != null)
            {
                TranslationMgr.OnChangeTranlationEvent.RemoveListener(DoTranslate);
            }
        }
    } // class LocalizableMonoBehaviour
} // namespace GameLibrary.Core.UI.Localization
