using System;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;

namespace DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.Store
{
    /// <summary>
    /// The hard currency packs offered for a shortfall of up to UpToAmount; either may be INVALID.
    /// </summary>
    [Serializable]
    public class RecommendedHardCurrencyPack
    {
        public uint UpToAmount;
        public PackHardCurrencyType Pack1;
        public PackHardCurrencyType Pack2;
    }
}
