// Stand-in for Unity IAP's store controller and the app store behind it (neither is available here).
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Starts purchases in the app store and tells the listener its answer at once: processed when a payment for the
    /// product is waiting (each payment pays one purchase), failed with PaymentDeclined otherwise.
    /// </summary>
    public class StoreController
    {
        private static readonly Dictionary<string, int> s_payments = new Dictionary<string, int>();

        private readonly IStoreListener m_listener;

        public StoreController(IStoreListener _listener)
        {
            m_listener = _listener;
        }

        /// <summary>A test's own call: pays for the next purchase of that product.</summary>
        public static void Pay(string _productId)
        {
            int count;
            s_payments.TryGetValue(_productId, out count);
            s_payments[_productId] = count + 1;
        }

        public void InitiatePurchase(string _productId)
        {
            Product product = new Product(_productId);
            int count;
            if (s_payments.TryGetValue(_productId, out count) && count > 0)
            {
                s_payments[_productId] = count - 1;
                m_listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
            else
            {
                m_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
