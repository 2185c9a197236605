namespace DRATAVIO.VALVAREX.Gameplay.Common.Enums
{
    /// <summary>
    /// The kinds of reward: currencies, upgrade points of a stat, and the blueprints of each car
    /// (BLUEPRINT_ and the car's id).
    /// </summary>
    public enum ItemType
    {
        INVALID = 0,
        HARD_CURRENCY,
        SOFT_CURRENCY,
        UPGRADE_BRAKE,
        UPGRADE_CONTROL,
        UPGRADE_POWER,
        BLUEPRINT_VINTAGE,
        BLUEPRINT_BUGGY,
        BLUEPRINT_COUPE,
        BLUEPRINT_TRUCK
    }
}
