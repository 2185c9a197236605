using System;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;

namespace DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.Gachas
{
    /// <summary>
    /// A reward a gacha box may hold: its kind and quantity.
    /// </summary>
    [Serializable]
    public class GachaBoxReward
    {
        public ItemType Type;
        public uint Quantity;
    }
}
