using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Revenue
{
    /// <summary>
    /// A hard currency pack sold with real money.
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/Revenue/Hard Currency Pack")]
    public class TweakableHardCurrencyInAppPurchaseItem : TweakableCurrencyInAppPurchaseItem
    {
        public PackHardCurrencyType PackId;

        protected override string GetCurrencyToken { get { return "Hard"; } }
    }
}
