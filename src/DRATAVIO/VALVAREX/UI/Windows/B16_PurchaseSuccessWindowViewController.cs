/*
 * Success popup that shows the purchased item's UI prefab with its purchase button hidden.
 * DynamicConfigure looks up the configured item in the catalog by product name and creates the
 * prefab instance at most once. OnHide destroys it.
 */
using DRATAVIO.VALVAREX.UI.Components;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Revenue.IAP.Addons.Data;
using System.Linq;
using TMPro;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    public class B16_PurchaseSuccessWindowConfiguration : WindowConfiguration
    {
        public InAppPurchaseItem Item;
    }

    public class B16_PurchaseSuccessWindowViewController : PopupWindowViewController
    {
        public InAppPurchaseCatalog Catalog;
        public TMP_Text TitleLabel;
        public Transform ParentGO;

        /// <summary>
        /// The instance on screen. While it exists, DynamicConfigure creates no new one.
        /// </summary>
        GameObject m_toBeDeleted;

        protected override void DoTranslateImpl()
        {
            base.DoTranslateImpl();
            TitleLabel.text = TranslationMgr.GetString("STR_PURCHASE_SUCCESS");
        }

        protected internal override void DynamicConfigure()
        {
            base.DynamicConfigure();
            if (Configuration == null || m_toBeDeleted != null)
                return;
            B16_PurchaseSuccessWindowConfiguration cfg = Configuration as B16_PurchaseSuccessWindowConfiguration;
            if(cfg == null)
            {
                return;
            }
            if(cfg.Item == null)
            {
                return;
            }
            // The match is by ProductName, so the catalog's entry and its prefab are used, not the
            // configured item object.
            InAppPurchaseItem _item = Catalog.Products.FirstOrDefault(_p => _p.ProductName == cfg.Item.ProductName);
            if(_item == null)
            {
                return;
            }
            m_toBeDeleted = Instantiate(_item.PrefabUI, ParentGO);
            // The prefab must carry a PurchasePackItem, because the result is used without a null
            // check.
            PurchasePackItem item = m_toBeDeleted.GetComponent<PurchasePackItem>();
            item.HidePurchaseButton();
        }

        protected internal override void OnHide()
        {
            // The field is not reset. Once Unity completes the destroy at the end of the frame,
            // the destroyed object compares equal to null, which lets the next DynamicConfigure
            // create a new instance.
            if (m_toBeDeleted != null)
                Destroy(m_toBeDeleted);
            base.OnHide();
        }
    }
}
