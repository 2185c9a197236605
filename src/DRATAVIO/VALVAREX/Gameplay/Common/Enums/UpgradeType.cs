namespace DRATAVIO.VALVAREX.Gameplay.Common.Enums
{
    /// <summary>
    /// The stats of a car that upgrade; POWER, BRAKE and HANDLING index the stat sprites from 1.
    /// </summary>
    public enum UpgradeType
    {
        INVALID = 0,
        POWER = 1,
        BRAKE = 2,
        HANDLING = 3,
        POWER_TO_WEIGHT_RATIO
    }
}
