/*
 * Reward that adds a named currency to the wallet.
 */
using System;
using GameLibrary.Core.SaveGame.Data;

namespace GameLibrary.Gameplay.Rewards.Addons.Data.Implementation
{
    /// <summary>
    /// A quantity of a wallet currency ("Hard" or "Soft").
    /// </summary>
    [Serializable]
    public class RewardItemCurrency : RewardItem
    {
        public string CurrencyName;
        public uint Quantity;

        //-----------------------------------------------------------------------------

        public override void GiveTo( UserWallet _wallet, bool _doubleQuantity )
        {
            // Doubling multiplies the stored amount: a Quantity of 50 gives 100, and the field
            // itself stays 50.
            _wallet.EarnOfCurrency(CurrencyName, _doubleQuantity ? Quantity * 2 : Quantity);
        }
    }
}
