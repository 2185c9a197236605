/*
 * Each purchase takes one of two paths. BuyProductButton calls BuyProductID. An in-game product is
 * given at once, while a real-money product's name goes to m_store, whose answer comes back
 * through ProcessPurchase or OnPurchaseFailed. Both paths look the product up in Catalog by name
 * and finish in OnPurchaseSucceeded, which requests a save and opens the success window through
 * the UI addon. Initialize must run before any purchase, because it creates m_store and starts the
 * offer watcher. The watcher shares the user's saved offer data with whoever shows the offers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DRATAVIO.VALVAREX.UI.Windows;
using GameLibrary.Core.Addons;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.SaveGame.Data;
using GameLibrary.Core.UI.Addons;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Core.Utils.CustomYields;
using GameLibrary.Revenue.IAP.Addons.Config;
using GameLibrary.Revenue.IAP.Addons.Data;
using GameLibrary.Revenue.IAP.SaveGame.Data;
using UnityEngine;
using UnityEngine.Purchasing;

namespace GameLibrary.Revenue.IAP.Addons
{
    /// <summary>
    /// Sells the catalog's products: those paid in the game at once, those paid with real money
    /// through the app store, whose answer ends the purchase; a purchase ends on the success or
    /// the fail popup. Every second it raises its config's event for each time-limited offer
    /// that runs out while the game is played.
    /// </summary>
    [CreateAssetMenu( menuName = "Game Library/Revenue/In-App Addon" )]
    public class RevenueInAppBackendAddon : Addon, IBackendAddon, IStoreListener
    {
        /// <summary>
        /// The button uses this token to fetch the addon, and the watcher uses it to find the
        /// user's saved in-app data.
        /// </summary>
        public const string ADDON_TOKEN = "RevenueInAppBackendAddon";

        /// <summary>
        /// Products are looked up by ProductName with First. With a duplicated name the earlier
        /// entry wins, and a name that is not in the catalog throws.
        /// </summary>
        public InAppPurchaseCatalog Catalog;

        private GameApp m_app;
        private StoreController m_store;
        /// <summary>
        /// Offers seen still running on an earlier tick of this session. Only an offer in this list
        /// raises the expired event when it ends, so an offer already over on the first tick raises
        /// none.
        /// </summary>
        private readonly List<TimeLimitedInAppPurchaseItem> m_runningOffers = new List<TimeLimitedInAppPurchaseItem>();
        /// <summary>
        /// The number of saved offers at the last save request. It starts at 0, so the first tick
        /// that finds any saved offer requests a save.
        /// </summary>
        private int m_savedOfferCount;

        //-----------------------------------------------------------------------------

        public override string Token { get { return ADDON_TOKEN; } }

        //-----------------------------------------------------------------------------

        protected internal override void Initialize( GameApp _app )
        {
            base.Initialize(_app);
            m_app = _app;
            // The store gets this addon as its listener, so its answers arrive in ProcessPurchase
            // and OnPurchaseFailed.
            m_store = new StoreController(this);
            // The watcher runs on the app's coroutine runner, because a ScriptableObject has no
            // StartCoroutine of its own.
            _app.StartCoroutine(WatchTimeLimitedOffers());
        }

        /// <summary>
        /// A real-money product is only started here and ends later in the listener callbacks. When
        /// an in-game GivePurchase returns false, nothing is shown: neither the success window nor
        /// the fail window.
        /// </summary>
        public void BuyProductID( InAppPurchaseItem _product )
        {
            if (_product.PurchaseWithRealMoney)
            {
                m_store.InitiatePurchase(_product.ProductName);
            }
            else if (_product.GivePurchase())
            {
                OnPurchaseSucceeded(_product);
            }
        }

        //-----------------------------------------------------------------------------

        public PurchaseProcessingResult ProcessPurchase( PurchaseEventArgs _args )
        {
            // The store's product id must equal the catalog ProductName, otherwise GetProduct
            // throws.
            InAppPurchaseItem product = GetProduct(_args.purchasedProduct.definition.id);
            if (product.GivePurchase())
            {
                OnPurchaseSucceeded(product);
            }
            // Complete is returned even when GivePurchase gave nothing, so the store treats the
            // transaction as finished either way.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed( Product _product, PurchaseFailureReason _reason )
        {
            B17_PurchaseFailWindowConfiguration cfg = ScriptableObject.CreateInstance<B17_PurchaseFailWindowConfiguration>();
            // The fail window receives the catalog item and the store's failure reason. An id that
            // is not in the catalog throws here before any window opens.
            cfg.Item = GetProduct(_product.definition.id);
            cfg.Error = _reason;
            GetUIAddon().WindowManager.NavigateTo(WindowId.B17_PurchaseFail, cfg);
        }

        //-----------------------------------------------------------------------------

        private void OnPurchaseSucceeded( InAppPurchaseItem _product )
        {
            // The save is requested before the window opens, so what was given is stored however
            // the window is closed.
            m_app.RequestSaveGame();

            B16_PurchaseSuccessWindowConfiguration cfg = ScriptableObject.CreateInstance<B16_PurchaseSuccessWindowConfiguration>();
            cfg.Item = _product;
            GetUIAddon().WindowManager.NavigateTo(WindowId.B16_PurchaseSuccess, cfg);
        }

        private InAppPurchaseItem GetProduct( string _productName )
        {
            // First throws InvalidOperationException when no product has that name.
            return Catalog.Products.First(p => p.ProductName == _productName);
        }

        private UIBackendAddon GetUIAddon()
        {
            // The as cast gives null if the addon under that token is not a UIBackendAddon, and
            // the next member access then throws.
            return m_app.GetAddon<IBackendAddon>(UIBackendAddon.ADDON_TOKEN) as UIBackendAddon;
        }

        /// <summary>
        /// An offer starts when first asked for, here or by whoever shows it, and is saved on the
        /// next tick. An offer that ended while the game was closed raises no event: whoever
        /// shows it finds it ended.
        /// </summary>
        private IEnumerator WatchTimeLimitedOffers()
        {
            while (true)
            {
                yield return new Wait4SecondsRealtime(1f);

                UserData user = m_app.UserMgr.GetCurrentUser;
                RevenueInAppAddonUserData data = user == null ? null : user.GetAddonData(ADDON_TOKEN) as RevenueInAppAddonUserData;
                // Until a user with in-app data exists, the tick is skipped and the loop keeps
                // waiting.
                if (data == null)
                {
                    continue;
                }
                foreach (TimeLimitedInAppPurchaseItem product in Catalog.Products.OfType<TimeLimitedInAppPurchaseItem>())
                {
                    // GetLimitedTimeOffer creates a missing offer with an end of now plus
                    // OfferHours, so the watcher itself starts every catalog offer on its first
                    // tick. For example, with OfferHours 24 and a first tick at 10:00 UTC, the
                    // offer ends at 10:00 UTC the next day. When an offer is found ended, Remove
                    // is true only once, so the event fires once per offer.
                    if (data.GetLimitedTimeOffer(product) > DateTime.UtcNow)
                    {
                        if (!m_runningOffers.Contains(product))
                        {
                            m_runningOffers.Add(product);
                        }
                    }
                    else if (m_runningOffers.Remove(product))
                    {
                        ((RevenueInAppBackendAddonConfig)AddonConfig).OnTimeLimitedProductExpiredEvent.Invoke(product);
                    }
                }
                // Only a change in the number of offers triggers a save. A change to
                // LastChanceConsumed alone is not saved by this loop.
                if (data.LimitedTimeOffers.Count != m_savedOfferCount)
                {
                    m_savedOfferCount = data.LimitedTimeOffers.Count;
                    m_app.RequestSaveGame();
                }
            }
        }
    }
}
