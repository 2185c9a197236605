using System;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;

namespace DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.Store
{
    /// <summary>
    /// The soft currency packs offered for a shortfall of up to UpToAmount; either may be INVALID.
    /// </summary>
    [Serializable]
    public class RecommendedSoftCurrencyPack
    {
        public uint UpToAmount;
        public PackSoftCurrencyType Pack1;
        public PackSoftCurrencyType Pack2;
    }
}
