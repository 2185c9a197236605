namespace DRATAVIO.VALVAREX.Gameplay.Common.Enums
{
    /// <summary>
    /// What a price is paid in.
    /// </summary>
    public enum PriceType
    {
        SOFT_CURRENCY,
        HARD_CURRENCY,
        BLUEPRINT
    }
}
