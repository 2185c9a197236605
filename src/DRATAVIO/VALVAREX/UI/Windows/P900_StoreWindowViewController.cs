/*
 * Store popup with two tabs, cash and gold. On initialize it instantiates one StoreItemPrefab for
 * each non-null entry of CashStore and GoldStore under the matching parent, passing sc_shop or
 * hc_shop as the incentivized video placement. Each instance is kept in m_runtimeObjs so that
 * terminate can destroy it. DynamicConfigure picks which tab is on from the
 * P900_StoreWindowConfiguration.
 */
using System.Collections.Generic;
using DRATAVIO.VALVAREX.UI.Windows.Components;
using GameLibrary.Core.UI.Windows.Exceptions;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Revenue.IAP.Addons.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/UI/Window Configuration/P900_Store")]
    public class P900_StoreWindowConfiguration : WindowConfiguration
    {
        public bool ShowGoldOnOpen;
    }

    public class P900_StoreWindowViewController : VALVAREXPopupWindowViewController
    {
        public GameObject StoreItemPrefab;
        
        [Header("Cash")]
        public Toggle CashToggle;
        public TMP_Text CashToggleLabel;
        public Transform CashStoreParent;
        public List<InAppPurchaseItem> CashStore;
        
        
        [Header("Gold")]
        public Toggle GoldToggle;
        public TMP_Text GoldToggleLabel;
        public Transform GoldStoreParent;
        public List<InAppPurchaseItem> GoldStore;

        // Shown without internet, as one of the ActiveIfNoInternetGOs.
        public TMP_Text NoInternetLabel;
        
        
        protected internal override void OnTranslate()
        {
            CashToggleLabel.text = TranslationMgr.GetString("STR_COINS_SHOP_MENU_TITLE");
            GoldToggleLabel.text = TranslationMgr.GetString("STR_GOLD_SHOP_MENU_TITLE");
            NoInternetLabel.text = TranslationMgr.GetString("STR_NETWORK_ERROR_BODY");
        }

        /// <summary>
        /// The list exists only between OnInitialize and OnTerminate, so CreateItems needs a new
        /// OnInitialize before items can be built again.
        /// </summary>
        List<GameObject> m_runtimeObjs;
        protected internal override void OnInitialize()
        {
            // The list is created before any CreateItems call, since each call appends to it.
            m_runtimeObjs = new List<GameObject>();
            
            base.OnInitialize();
            CreateItems(CashStore, CashStoreParent, "sc_shop");
            CreateItems(GoldStore, GoldStoreParent, "hc_shop");
        }

        protected internal override void OnTerminate()
        {
            base.OnTerminate();
            foreach (var a in m_runtimeObjs)
            {
                Destroy(a);
            }

            m_runtimeObjs = null;
        }

        protected internal override void DynamicConfigure()
        {
            base.DynamicConfigure();

            P900_StoreWindowConfiguration config = (P900_StoreWindowConfiguration) Configuration;
            // A missing configuration counts as false, so a null config shows the cash tab. With
            // ShowGoldOnOpen true, GoldToggle is on, CashToggle is off and only the gold parent is
            // active.
            bool showGold = config != null && config.ShowGoldOnOpen;

            GoldToggle.isOn = showGold;
            CashToggle.isOn = !showGold;

            GoldStoreParent.gameObject.SetActive(showGold);
            CashStoreParent.gameObject.SetActive(!showGold);

        }


        private void CreateItems(List<InAppPurchaseItem> _items, Transform _parent, string _incentivizedVideoPlacement)
        {
            foreach (var item in _items)
            {
                // Null list slots are skipped, so an empty inspector entry creates no item.
                if(item == null)
                    continue;
                
                GameObject inst = Instantiate(StoreItemPrefab);
                // Passing false keeps the prefab's local position, rotation and scale under the
                // new parent instead of keeping its world placement.
                inst.transform.SetParent(_parent, false);
                
                PurchaseInAppWithButton component = inst.GetComponent<PurchaseInAppWithButton>();
                // The prefab must carry a PurchaseInAppWithButton, or this line throws.
                component.SetInAppPurchaseItem(item, true, _incentivizedVideoPlacement);
                
                m_runtimeObjs.Add(inst);
            }
        }
    }
}
