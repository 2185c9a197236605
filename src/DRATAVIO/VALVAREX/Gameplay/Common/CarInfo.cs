using System.Globalization;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Common
{
    /// <summary>
    /// A car as the garage shows it: its id, picture and stock paint.
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/Gameplay/Car Info")]
    public class CarInfo : ScriptableObject
    {
        public CarType CarType;
        public Sprite CarSprite;
        public CarColorType StockColor;

        /// <summary>
        /// The car's name as shown, from its id: VINTAGE gives "Vintage".
        /// </summary>
        public static string GetDisplayName( CarType _car )
        {
            return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(_car.ToString().ToLowerInvariant());
        }
    }
}
