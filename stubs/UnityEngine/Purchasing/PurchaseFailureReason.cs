// Stand-in for UnityEngine.Purchasing.PurchaseFailureReason (Unity IAP is not available here).

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Why a store purchase failed, as Unity IAP reports it.
    /// </summary>
    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }
}
