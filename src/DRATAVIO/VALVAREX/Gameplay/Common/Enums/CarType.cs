namespace DRATAVIO.VALVAREX.Gameplay.Common.Enums
{
    /// <summary>
    /// The cars of the game.
    /// </summary>
    public enum CarType
    {
        VINTAGE,
        BUGGY,
        COUPE,
        TRUCK
    }
}
