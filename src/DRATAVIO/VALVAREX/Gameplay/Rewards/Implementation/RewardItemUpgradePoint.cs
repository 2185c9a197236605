/*
 * Serializable reward that adds upgrade points for one stat to the wallet, picking the wallet
 * currency from the stat and doubling the amount when asked.
 */
using System;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using GameLibrary.Core.SaveGame.Data;
using GameLibrary.Gameplay.Rewards.Addons.Data;

namespace DRATAVIO.VALVAREX.Gameplay.Rewards.Implementation
{
    /// <summary>
    /// A quantity of the upgrade points of a stat.
    /// </summary>
    [Serializable]
    public class RewardItemUpgradePoint : RewardItem
    {
        public UpgradeType Type;
        public uint Quantity;

        //-----------------------------------------------------------------------------

        public override void GiveTo( UserWallet _wallet, bool _doubleQuantity )
        {
            // For example, Quantity 3 with _doubleQuantity true adds 6 points.
            _wallet.EarnOfCurrency(GetCurrencyName(), _doubleQuantity ? Quantity * 2 : Quantity);
        }

        //-----------------------------------------------------------------------------

        private string GetCurrencyName()
        {
            // Any stat other than POWER and BRAKE falls to the handling currency; these strings
            // are the same upgrade-point names that upgrade requirements spend from the wallet.
            switch (Type)
            {
                case UpgradeType.POWER: return "Upgrade Point Power";
                case UpgradeType.BRAKE: return "Upgrade Point Brake";
                default: return "Upgrade Point Handling";
            }
        }
    }
}
