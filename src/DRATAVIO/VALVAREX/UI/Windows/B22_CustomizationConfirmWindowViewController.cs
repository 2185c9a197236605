/*
 * Confirmation popup for a pending paint change: apply it, buy it or discard it. The configuration
 * asset holds whether the colour is already owned, the price text for the purchase button, and
 * three UnityEvents. DynamicConfigure shows the apply button for an owned colour and the purchase
 * button otherwise. Each click handler invokes the matching event and then closes the popup, so
 * the caller's listener runs before the close.
 */
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using GameLibrary.Core.UI.Windows.ViewController;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/UI/Window Configuration/Customization confirm")]
    public class B22_CustomizationConfirmWindowConfiguration : WindowConfiguration
    {
        /// <summary>
        /// Serializable, so the events below can be edited on the asset in the inspector.
        /// </summary>
        [System.Serializable]
        public class ClickEvent : UnityEvent
        {

        }

        /// <summary>
        /// Chooses which one of the apply and purchase buttons DynamicConfigure shows.
        /// </summary>
        public bool ColorIsOwned = false;

        /// <summary>
        /// Text that is already formatted, copied as is into the purchase button label.
        /// </summary>
        public string PaintPrice;

        public B22_CustomizationConfirmWindowConfiguration.ClickEvent OnDiscardClickEvent = new B22_CustomizationConfirmWindowConfiguration.ClickEvent();
        public B22_CustomizationConfirmWindowConfiguration.ClickEvent OnPurchaseClickEvent = new B22_CustomizationConfirmWindowConfiguration.ClickEvent();
        public B22_CustomizationConfirmWindowConfiguration.ClickEvent OnApplyClickEvent = new B22_CustomizationConfirmWindowConfiguration.ClickEvent();
    }

    public class B22_CustomizationConfirmWindowViewController : PopupWindowViewController
    {
        public AvailableCarColors AvailableCarColors;
        public TMP_Text TitleLabel;
        public TMP_Text SubTitleLabel;
        public TMP_Text PaintLabel;
        public TMP_Text RightButtonLabel;       
        public TMP_Text ApplyLabel;
        public Button ApplyButton;
        public TMP_Text ApplyButtonLabel;
        public Button PurchaseButton;
        public TMP_Text PurchaseButtonLabel;

        protected override void DoTranslateImpl()
        {
            base.DoTranslateImpl();
            TitleLabel.text = TranslationMgr.GetString("STR_APPLY_CHANGES");
            SubTitleLabel.text = TranslationMgr.GetString("STR_LOSE_PROGRESS");
            PaintLabel.text = TranslationMgr.GetString("STR_BUY_PAINT");
            RightButtonLabel.text = TranslationMgr.GetString("STR_DISCARD_BUTTON");
            ApplyButtonLabel.text = TranslationMgr.GetString("STR_OK_BUTTON");
            ApplyLabel.text = TranslationMgr.GetString("STR_APPLY_CHANGES");
            // The configuration is read here without a null check, so a B22 configuration must be
            // set before translation runs.
            PurchaseButtonLabel.text = (Configuration as B22_CustomizationConfirmWindowConfiguration).PaintPrice;
        }

        protected internal override void DynamicConfigure()
        {
            base.DynamicConfigure();
            if (Configuration != null)
            {
                B22_CustomizationConfirmWindowConfiguration _theCfg = Configuration as B22_CustomizationConfirmWindowConfiguration;
                // Exactly one of the two buttons is active: apply when the colour is owned,
                // purchase when it is not.
                ApplyButton.gameObject.SetActive(_theCfg.ColorIsOwned);
                PurchaseButton.gameObject.SetActive(!_theCfg.ColorIsOwned);
            }
        }

        /// <summary>
        /// With no configuration the popup still closes, but no event fires. The same holds for the
        /// two handlers below.
        /// </summary>
        public void OnDiscardClickEventHandler()
        {
            if (Configuration != null)
            {
                (Configuration as B22_CustomizationConfirmWindowConfiguration).OnDiscardClickEvent.Invoke();
            }
            ClosePopup();
        }

        public void OnApplyColorClickEventHandler()
        {
            if (Configuration != null)
            {
                (Configuration as B22_CustomizationConfirmWindowConfiguration).OnApplyClickEvent.Invoke();
            }
            ClosePopup();
        }

        public void OnPurchaseColorClickEventHandler()
        {
            if (Configuration != null)
            {
                (Configuration as B22_CustomizationConfirmWindowConfiguration).OnPurchaseClickEvent.Invoke();
            }
            ClosePopup();
        }
    }
}
