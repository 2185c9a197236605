// Stand-in for UnityEngine.Purchasing.Product (Unity IAP is not available here).

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// A product of the store, known by its id.
    /// </summary>
    public class Product
    {
        public readonly ProductDefinition definition;

        internal Product(string _id)
        {
            definition = new ProductDefinition(_id);
        }
    }
}
