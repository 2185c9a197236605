using System;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.SaveGame.Data;

namespace DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUpgrade
{
    /// <summary>
    /// One requirement of an upgrade level: a price in blueprints or currency, upgrade points of a
    /// stat, or a level another stat of the car must have reached.
    /// </summary>
    [Serializable]
    public class Requirement
    {
        public CarUpgradeParameterType RequirementType;
        public int Quantity;

        //-----------------------------------------------------------------------------

        /// <summary>
        /// The wallet currency the requirement is paid in, or null for a stat level.
        /// </summary>
        public string GetCurrencyName( CarType _car )
        {
            switch (RequirementType)
            {
                case CarUpgradeParameterType.BLUEPRINT: return VALVAREXWallet.GetBlueprintCurrencyName(_car);
                case CarUpgradeParameterType.HARD_CURRENCY: return "Hard";
                case CarUpgradeParameterType.SOFT_CURRENCY: return "Soft";
                case CarUpgradeParameterType.NEED_POWER_UPGRADE_POINT: return "Upgrade Point Power";
                case CarUpgradeParameterType.NEED_BRAKE_UPGRADE_POINT: return "Upgrade Point Brake";
                case CarUpgradeParameterType.NEED_CONTROL_UPGRADE_POINT: return "Upgrade Point Handling";
                default: return null;
            }
        }

        public bool IsFullFilled( VALVAREXWallet _wallet, CarData _car, bool _notify = false )
        {
            switch (RequirementType)
            {
                case CarUpgradeParameterType.NEEDED_POWER_LEVEL_AT: return _car.SpeedUpdadeLevel.StoredValue >= Quantity;
                case CarUpgradeParameterType.NEEDED_BRAKE_LEVEL_AT: return _car.BrakeUpgradeLevel.StoredValue >= Quantity;
                case CarUpgradeParameterType.NEEDED_CONTROL_LEVEL_AT: return _car.HandlingUpgradeLevel.StoredValue >= Quantity;
                default: return _wallet.HasOfCurrencyAtLeast(GetCurrencyName(_car.CarType), (uint)Quantity, _notify);
            }
        }
    }
}
