using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Revenue
{
    /// <summary>
    /// A soft currency pack sold for hard currency.
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/Revenue/Soft Currency Pack")]
    public class TweakableSoftCurrencyWithHardCurrencyInAppPurchaseItem : TweakableCurrencyWithHardCurrencyInAppPurchaseItem
    {
        public PackSoftCurrencyType PackId;

        protected override string GetCurrencyToken { get { return "Soft"; } }
    }
}
