using System;
using System.Collections.Generic;
using System.Linq;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;

namespace DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.Gachas
{
    /// <summary>
    /// A gacha box of the tweaks: its prices (0 where that currency is not accepted), how long it
    /// is on offer, and the RewardCount rewards it holds, each drawn from its Contents.
    /// </summary>
    [Serializable]
    public class GachaBox
    {
        public int Id;
        public uint HardCurrencyPrice;
        public uint SoftCurrencyPrice;
        public int LifetimeInSeconds;
        public int RewardCount;
        public List<GachaBoxReward> Contents;

        //-----------------------------------------------------------------------------

        /// <summary>
        /// The kinds of reward the box may hold, each once.
        /// </summary>
        public IList<ItemType> Types
        {
            get { return Contents.Select(c => c.Type).Distinct().ToList(); }
        }
    }
}
