using UnityEngine;

namespace GameLibrary.Revenue.IAP.Addons.Data
{
    /// <summary>
    /// A product of the in-app catalog: its store name, the prefab that shows it, its price and
    /// what it gives. Real-money products are paid through the app store, the others in the game.
    /// </summary>
    public abstract class InAppPurchaseItem : ScriptableObject
    {
        public string ProductName;
        public GameObject PrefabUI;

        //-----------------------------------------------------------------------------

        public abstract uint Price { get; }

        public abstract string PriceDisplay { get; }

        public abstract bool PurchaseWithRealMoney { get; }

        public abstract string QuantityDisplay { get; }

        //-----------------------------------------------------------------------------

        /// <summary>
        /// Charges what the game charges (none for a product paid in the store) and gives the
        /// product; false when nothing was given.
        /// </summary>
        public bool GivePurchase()
        {
            return GivePurchaseImpl();
        }

        public abstract bool GivePurchaseImpl();
    }
}
