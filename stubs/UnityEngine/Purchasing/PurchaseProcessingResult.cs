// Stand-in for UnityEngine.Purchasing.PurchaseProcessingResult (Unity IAP is not available here).

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Whether the listener has given a paid product (Complete) or will give it later (Pending).
    /// </summary>
    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }
}
