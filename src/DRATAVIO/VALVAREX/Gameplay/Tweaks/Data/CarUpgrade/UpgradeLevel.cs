using System;
using System.Collections.Generic;
using System.Linq;
using DRATAVIO.VALVAREX.SaveGame.Data;

namespace DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUpgrade
{
    /// <summary>
    /// What it takes to raise a stat of a car to a level, and the rank that gives.
    /// </summary>
    [Serializable]
    public class UpgradeLevel
    {
        public List<Requirement> Requirements = new List<Requirement>();
        public int RankIncrement;

        //-----------------------------------------------------------------------------

        public bool IsFullFilled( VALVAREXWallet _wallet, CarData _car, bool _notify = false )
        {
            return Requirements.All(r => r.IsFullFilled(_wallet, _car, _notify));
        }

        /// <summary>
        /// Spends every price of the level when all requirements are met; otherwise spends nothing
        /// and returns false.
        /// </summary>
        public bool Consume( VALVAREXWallet _wallet, CarData _car )
        {
            if (!IsFullFilled(_wallet, _car))
            {
                return false;
            }
            foreach (Requirement requirement in Requirements)
            {
                string currency = requirement.GetCurrencyName(_car.CarType);
                if (currency != null)
                {
                    _wallet.SpendOfCurrency(currency, (uint)requirement.Quantity);
                }
            }
            return true;
        }
    }
}
