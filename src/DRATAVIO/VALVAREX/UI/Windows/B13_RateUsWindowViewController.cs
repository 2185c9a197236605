/*
 * Popup controller for the rate-us window. It adds nothing beyond the base translation.
 */
using GameLibrary.Core.UI.Windows.ViewController;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    public class B13_RateUsWindowViewController : PopupWindowViewController
    {
        protected override void DoTranslateImpl()
        {
            base.DoTranslateImpl();
        }
    }
}
