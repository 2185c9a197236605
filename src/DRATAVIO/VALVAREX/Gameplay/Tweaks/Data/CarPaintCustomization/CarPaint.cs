using System;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;

namespace DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarPaintCustomization
{
    /// <summary>
    /// The price of a paint, in soft currency.
    /// </summary>
    [Serializable]
    public class CarPaint
    {
        public CarColorType Color;
        public uint SoftCurrenctPrice;
    }
}
