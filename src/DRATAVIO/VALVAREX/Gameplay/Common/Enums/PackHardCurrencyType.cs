namespace DRATAVIO.VALVAREX.Gameplay.Common.Enums
{
    /// <summary>
    /// The hard currency packs of the store; INVALID is no pack.
    /// </summary>
    public enum PackHardCurrencyType
    {
        INVALID,
        SMALL,
        MEDIUM,
        LARGE
    }
}
