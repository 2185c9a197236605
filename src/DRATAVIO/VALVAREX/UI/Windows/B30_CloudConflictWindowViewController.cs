/*
 * Popup controller for the cloud conflict window. It only calls the base translation.
 */
using GameLibrary.Core.UI.Windows.ViewController;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    public class B30_CloudConflictWindowViewController : PopupWindowViewController
    {
        protected override void DoTranslateImpl()
        {
            base.DoTranslateImpl();
        }
    }
}
