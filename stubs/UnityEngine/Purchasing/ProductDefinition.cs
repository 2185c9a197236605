// Stand-in for UnityEngine.Purchasing.ProductDefinition (Unity IAP is not available here).

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// The store's definition of a product: its id.
    /// </summary>
    public class ProductDefinition
    {
        public readonly string id;

        internal ProductDefinition(string _id)
        {
            id = _id;
        }
    }
}
