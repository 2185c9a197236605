/*
 * Purchase-failure popup. Its configuration asset carries the failed InAppPurchaseItem and the
 * PurchaseFailureReason. The view controller fills its title, body and continue-button labels from
 * translation keys.
 */
using GameLibrary.Core.UI.Windows.Exceptions;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Revenue.IAP.Addons.Data;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/UI/Window Configuration/P404_Purchase Fail")]
    public class P404_PurchaseWindowConfiguration : WindowConfiguration
    {
        public InAppPurchaseItem Item;
        public PurchaseFailureReason Error;
    }

    public class P404_PurchaseWindowViewController : PopupWindowViewController
    {
        public TMP_Text TitleLabel;
        public TMP_Text MessageLabel;
        public TMP_Text OkButtonLabel;

        protected internal override void OnTranslate()
        {
            base.OnTranslate();
            // The keys are fixed, so the same header and body show whatever the failure reason is.
            // base.OnTranslate runs before they are set.
            TitleLabel.text = TranslationMgr.GetString("STR_PURCHASE_FAIL_HEADER");
            MessageLabel.text = TranslationMgr.GetString("STR_PURCHASE_FAIL_BODY");
            OkButtonLabel.text = TranslationMgr.GetString("STR_CONTINUE_BUTTON");
        }

        protected internal override void DynamicConfigure()
        {
            base.DynamicConfigure();
            
            P404_PurchaseWindowConfiguration config = (P404_PurchaseWindowConfiguration) Configuration;
        }
    }
}
