/*
 * Shows a fixed warning popup saying an off-road vehicle is needed. While it is configured, the
 * configuration asset can close it: DynamicConfigure adds ClosePopup to the close event, and
 * OnHide removes it.
 */
using GameLibrary.Core.UI.Windows.ViewController;
using TMPro;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    public class B39_InGameInvalidVehicleWindowViewController : PopupWindowViewController
    {
        public TMP_Text TitleLabel;
        public TMP_Text MsgLabel;
        protected override void DoTranslateImpl()
        {
            base.DoTranslateImpl();
            TitleLabel.text = TranslationMgr.GetString("STR_WARNING");
            MsgLabel.text = TranslationMgr.GetString("STR_OFFROAD_VEHICLE_NEEDED");

        }
        protected internal override void DynamicConfigure()
        {
            base.DynamicConfigure();

            if (Configuration == null)
            {
                return;
            }

            // The direct cast throws for any other configuration type, so this controller works
            // only with the invalid-vehicle configuration asset.
            var configuration = (B39_InGameInvalidVehicleWindowConfiguration)Configuration;
            configuration.OnClosePoupEvent.AddListener(ClosePopup);
        }

        protected internal override void OnHide()
        {
            if (Configuration != null)
            {
                var configuration = (B39_InGameInvalidVehicleWindowConfiguration)Configuration;
                if (configuration != null) configuration.OnClosePoupEvent.RemoveListener(ClosePopup);
            }
            base.OnHide();
        }
    }
}
