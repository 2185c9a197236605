namespace DRATAVIO.VALVAREX.Gameplay.Common.Enums
{
    /// <summary>
    /// The zones of the action level a drive can start in.
    /// </summary>
    public enum ZoneId
    {
        CITY,
        HARBOUR,
        CANYON
    }
}
