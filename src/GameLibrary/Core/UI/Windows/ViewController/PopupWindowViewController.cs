using GameLibrary.Core.UI.Windows.Controller;

namespace GameLibrary.Core.UI.Windows.ViewController
{
    /// <summary>
    /// A window shown over the current one, which goes to the background until it closes.
    /// </summary>
    public abstract class PopupWindowViewController : NavigationWindowViewController
    {
        public void ClosePopup()
        {
            WindowMgr.ClosePopup(Window.WindowId, NavigationActionPriority.ExecuteIfReady);
        }
    }
}
