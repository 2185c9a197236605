/*
 * Serializable reward that, when given, adds its Quantity to the wallet currency holding the
 * blueprints of one car, doubled when asked.
 */
using System;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.SaveGame.Data;
using GameLibrary.Core.SaveGame.Data;
using GameLibrary.Gameplay.Rewards.Addons.Data;

namespace DRATAVIO.VALVAREX.Gameplay.Rewards.Implementation
{
    /// <summary>
    /// A quantity of the blueprints of a car.
    /// </summary>
    [Serializable]
    public class RewardItemCarBlueprint : RewardItem
    {
        public CarType Type;
        public uint Quantity;

        //-----------------------------------------------------------------------------

        public override void GiveTo( UserWallet _wallet, bool _doubleQuantity )
        {
            // The currency name comes from the car type, so each car keeps its own blueprint
            // balance; Quantity 5 with doubling adds 10.
            _wallet.EarnOfCurrency(VALVAREXWallet.GetBlueprintCurrencyName(Type), _doubleQuantity ? Quantity * 2 : Quantity);
        }
    }
}
