// Stand-in for UnityEngine.Purchasing.IStoreListener (Unity IAP is not available here).

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// What the store answers to a purchase: processed when paid, failed with a reason otherwise.
    /// </summary>
    public interface IStoreListener
    {
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }
}
