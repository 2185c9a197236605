namespace DRATAVIO.VALVAREX.Gameplay.Common.Enums
{
    /// <summary>
    /// The paints of a car; INVALID is no paint.
    /// </summary>
    public enum CarColorType
    {
        INVALID = 0,
        RED,
        BLUE,
        BLACK,
        WHITE,
        YELLOW
    }
}
