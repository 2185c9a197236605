using System.Collections.Generic;
using UnityEngine;

namespace GameLibrary.Revenue.IAP.Addons.Data
{
    /// <summary>
    /// Every product the game sells.
    /// </summary>
    [CreateAssetMenu( menuName = "Game Library/Revenue/In-App Catalog" )]
    public class InAppPurchaseCatalog : ScriptableObject
    {
        public List<InAppPurchaseItem> Products;
    }
}
