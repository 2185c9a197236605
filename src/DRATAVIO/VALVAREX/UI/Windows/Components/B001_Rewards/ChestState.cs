namespace DRATAVIO.VALVAREX.UI.Windows.Components.B001_Rewards
{
    /// <summary>
    /// What an inventory chest slot shows: nothing, a box stored, a box unlocking, a box to claim.
    /// </summary>
    public enum ChestState
    {
        empty,
        stored,
        unlocking,
        toclaim
    }
}
