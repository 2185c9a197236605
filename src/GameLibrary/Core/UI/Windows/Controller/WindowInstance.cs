using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Core.UI.Windows.ViewController;

namespace GameLibrary.Core.UI.Windows.Controller
{
    /// <summary>
    /// A window the manager has created: its id and its controller.
    /// </summary>
    public class WindowInstance
    {
        public WindowInstance( WindowId _id, WindowViewController _controller )
        {
            WindowId = _id;
            Controller = _controller;
        }

        public WindowId WindowId { get; private set; }

        public WindowViewController Controller { get; private set; }

        public bool IsPopup { get { return Controller is PopupWindowViewController; } }
    }
}
