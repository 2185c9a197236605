namespace DRATAVIO.VALVAREX.Gameplay.Common.Enums
{
    /// <summary>
    /// The soft currency packs of the store; INVALID is no pack.
    /// </summary>
    public enum PackSoftCurrencyType
    {
        INVALID,
        SMALL,
        MEDIUM,
        LARGE
    }
}
