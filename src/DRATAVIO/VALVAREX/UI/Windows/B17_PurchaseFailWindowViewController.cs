/*
 * Popup shown when a purchase fails. It fills its title, message and button with fixed translated
 * strings. Its configuration carries the item and the Unity IAP failure reason, but
 * DynamicConfigure only casts the configuration, and the text shown depends on neither value.
 */
using DRATAVIO.VALVAREX.UI.Components;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Revenue.IAP.Addons.Data;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    public class B17_PurchaseFailWindowConfiguration : WindowConfiguration
    {
        public InAppPurchaseItem Item;

        /// <summary>
        /// Failure reason as reported by Unity IAP.
        /// </summary>
        public PurchaseFailureReason Error;
    }

    public class B17_PurchaseFailWindowViewController : PopupWindowViewController
    {
        public InAppPurchaseCatalog Catalog;
        public TMP_Text TitleLabel;
        public TMP_Text MsgLabel;
        public TMP_Text ButtonLabel;

        protected override void DoTranslateImpl()
        {
            base.DoTranslateImpl();
            TitleLabel.text = TranslationMgr.GetString("STR_PURCHASE_FAIL_HEADER");
            MsgLabel.text = TranslationMgr.GetString("STR_PURCHASE_FAIL_BODY");
            ButtonLabel.text = TranslationMgr.GetString("STR_OK_BUTTON");
        }

        protected internal override void DynamicConfigure()
        {
            base.DynamicConfigure();
            if (Configuration != null)
            {
                B17_PurchaseFailWindowConfiguration cfg = Configuration as B17_PurchaseFailWindowConfiguration;
            }
        }
    }
}
