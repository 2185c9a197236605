using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Revenue;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Common
{
    /// <summary>
    /// A paint: its id, its colour and the item that buys it for a car.
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/Gameplay/Car Color")]
    public class CarColor : ScriptableObject
    {
        public CarColorType Id;
        public Color Color;
        public TweakableCarPaintInAppPurchaseItem PurchaseItem;
    }
}
