namespace GameLibrary.Core.UI.Input.Model.Navigation
{
    /// <summary>
    /// The back input of a window, enabled while the window is in the foreground.
    /// </summary>
    public abstract class GUIInputBack : GUIInput
    {
    }
}
