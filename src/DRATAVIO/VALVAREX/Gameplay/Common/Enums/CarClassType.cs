namespace DRATAVIO.VALVAREX.Gameplay.Common.Enums
{
    /// <summary>
    /// The classes cars belong to.
    /// </summary>
    public enum CarClassType
    {
        CLASSIC,
        LIGHTWEIGHT,
        SPORT,
        ELECTRIC,
        HYPERCAR,
        OFFROAD
    }
}
