using System;
using System.Collections;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Revenue.IAP.Addons;
using GameLibrary.Revenue.IAP.Addons.Config;
using GameLibrary.Revenue.IAP.Addons.Data;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Components
{
    /// <summary>
    /// The entry point of a time-limited offer, shown while the offer runs. When the offer ends,
    /// or is found ended when enabled, it offers the last chance and hides.
    /// </summary>
    public abstract class EntryPointOffer : MonoBehaviour
    {
        public TimeLimitedInAppPurchaseItem Product;

        private RevenueInAppBackendAddonConfig m_config;

        //-----------------------------------------------------------------------------

        protected TimeSpan PendingTime { get; private set; }

        protected abstract bool CanBeClaim { get; }

        protected abstract TimeSpan ComputePendingTime();

        protected abstract void LastChance();

        //-----------------------------------------------------------------------------

        protected virtual void OnEnable()
        {
            RevenueInAppBackendAddon addon = GameApp.Instance.GetAddon<IBackendAddon>(RevenueInAppBackendAddon.ADDON_TOKEN) as RevenueInAppBackendAddon;
            m_config = addon.AddonConfig as RevenueInAppBackendAddonConfig;
            m_config.OnTimeLimitedProductExpiredEvent.AddListener(OnTimeLimitedProductExpiredEventHandler);

            PendingTime = ComputePendingTime();
            if (!CanBeClaim)
            {
                StartCoroutine(EndOffer());
            }
        }

        protected virtual void OnDisable()
        {
            m_config.OnTimeLimitedProductExpiredEvent.RemoveListener(OnTimeLimitedProductExpiredEventHandler);
        }

        //-----------------------------------------------------------------------------

        private void OnTimeLimitedProductExpiredEventHandler( TimeLimitedInAppPurchaseItem _product )
        {
            if (_product == Product)
            {
                StartCoroutine(EndOffer());
            }
        }

        /// <summary>
        /// Waits a frame, so that an offer window already open has had the expiry and used the
        /// last chance itself.
        /// </summary>
        private IEnumerator EndOffer()
        {
            yield return null;
            PendingTime = ComputePendingTime();
            LastChance();
            gameObject.SetActive(false);
        }
    }
}
