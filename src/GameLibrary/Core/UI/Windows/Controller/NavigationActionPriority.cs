namespace GameLibrary.Core.UI.Windows.Controller
{
    /// <summary>
    /// How a navigation request meets a window manager that is busy navigating.
    /// </summary>
    public enum NavigationActionPriority
    {
        // Skipped when the manager is not ready.
        ExecuteIfReady
    }
}
