namespace GameLibrary.Core.UI.Windows.Database
{
    /// <summary>
    /// What a window configuration is shown for.
    /// </summary>
    public enum WindowContext
    {
        None,
        Dialog_QuitApp
    }
}
