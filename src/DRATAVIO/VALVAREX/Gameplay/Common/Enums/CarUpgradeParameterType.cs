namespace DRATAVIO.VALVAREX.Gameplay.Common.Enums
{
    /// <summary>
    /// What an upgrade level requires: a price, upgrade points, or a level of another stat (7 to 9, in the stat sprites' order).
    /// </summary>
    public enum CarUpgradeParameterType
    {
        BLUEPRINT,
        HARD_CURRENCY,
        SOFT_CURRENCY,
        NEED_POWER_UPGRADE_POINT,
        NEED_BRAKE_UPGRADE_POINT,
        NEED_CONTROL_UPGRADE_POINT,
        NEEDED_POWER_LEVEL_AT = 7,
        NEEDED_BRAKE_LEVEL_AT = 8,
        NEEDED_CONTROL_LEVEL_AT = 9
    }
}
