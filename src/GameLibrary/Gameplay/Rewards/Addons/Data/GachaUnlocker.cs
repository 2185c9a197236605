using System;
using Newtonsoft.Json;

namespace GameLibrary.Gameplay.Rewards.Addons.Data
{
    /// <summary>
    /// A gacha box on offer: its box of rewards (a RewardItemMisteryBox), the tweaks' box it was
    /// made from (UserIdData), its prices (0 where that currency is not accepted) and the end of
    /// its offer.
    /// </summary>
    [Serializable]
    public class GachaUnlocker : RewardUnlocker
    {
        public int UserIdData;
        public uint RequiredHardCurrency2Unlock;
        public uint RequiredSoftCurrency2Unlock;
        public DateTime ExpiryTime;

        //-----------------------------------------------------------------------------

        [JsonIgnore]
        public bool CanUseHardCurrency { get { return RequiredHardCurrency2Unlock > 0; } }

        [JsonIgnore]
        public bool CanUseSoftCurrency { get { return RequiredSoftCurrency2Unlock > 0; } }

        internal bool HasExpired { get { return Now >= ExpiryTime; } }
    }
}
