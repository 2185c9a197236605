// Stand-in for UnityEngine.Purchasing.PurchaseEventArgs (Unity IAP is not available here).

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// A paid purchase, handed to the store listener to give the product.
    /// </summary>
    public class PurchaseEventArgs
    {
        public readonly Product purchasedProduct;

        internal PurchaseEventArgs(Product _product)
        {
            purchasedProduct = _product;
        }
    }
}
