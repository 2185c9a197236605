/*
 * Popup shown when the player lacks soft or hard currency. Its configuration gives the currency
 * type and the amount needed. DynamicConfigure asks the tweaks data for up to two recommended
 * packs for that amount, finds each pack's product in the catalog and instantiates the product's
 * UI prefab under ParentGO. The instances are tracked so Clear can destroy them. It also gives the
 * go-to-store button a new currency popup configuration whose ShowHard flag matches the currency
 * type. Items are cleared on every configure, hide and terminate, so at most one set of items
 * exists.
 */
using DRATAVIO.VALVAREX.Gameplay.Cars;
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using GameLibrary.Gameplay.Tweaks.Addons;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.Store;
using DRATAVIO.VALVAREX.Gameplay.Revenue;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Revenue.IAP.Addons.Data;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using GameLibrary.Core.UI.Input.Model.Navigation;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    public class B14_NotEnoughCurrencyWindowConfiguration : WindowConfiguration
    {
        /// <summary>
        /// The currency the player lacks. Only SOFT_CURRENCY and HARD_CURRENCY set the labels or
        /// create items.
        /// </summary>
        public PriceType CurrencyType;

        /// <summary>
        /// The amount the player needs. It is passed to the tweaks data to pick the recommended
        /// packs.
        /// </summary>
        public uint RequiredAmount;
    }

    public class B14_NotEnoughCurrencyWindowViewController : PopupWindowViewController
    {
        public InAppPurchaseCatalog Catalog;
        public Transform ParentGO;
        public TMP_Text TitleLabel;
        public InputWindowNavigation GoStoreButton;
        public TMP_Text GoStoreButtonLabel;



        VALVAREXTweaksData m_tweaksData;
        /// <summary>
        /// Instances made by CreateItem. Clear destroys them and empties the list.
        /// </summary>
        List<GameObject> m_createdItems = new List<GameObject>();

        protected override void DoTranslateImpl()
        {
            base.DoTranslateImpl();
            if (Configuration != null)
            {
                B14_NotEnoughCurrencyWindowConfiguration _theCfg = Configuration as B14_NotEnoughCurrencyWindowConfiguration;
                // Any other currency type leaves both labels unchanged.
                switch (_theCfg.CurrencyType)
                {
                case PriceType.SOFT_CURRENCY:
                    TitleLabel.text = TranslationMgr.GetString("STR_NOT_ENOUGH_SC");
                    GoStoreButtonLabel.text = TranslationMgr.GetString("STR_GOTO_SC_STORE_BUTTON");
                    break;
                case PriceType.HARD_CURRENCY:
                    TitleLabel.text = TranslationMgr.GetString("STR_NOT_ENOUGH_HC");
                    GoStoreButtonLabel.text = TranslationMgr.GetString("STR_GOTO_HC_STORE_BUTTON");
                    break;

                }
            }
        }

        protected internal override void OnInitialize()
        {
            base.OnInitialize();

            // Without the tweaks add-on, m_tweaksData stays null and only an error is logged.
            TweaksBackendAddon _tweaks = GameApp.Instance.GetAddon<GameLibrary.Core.Addons.Interfaces.IBackendAddon>(TweaksBackendAddon.ADDON_TOKEN) as TweaksBackendAddon;
            if (_tweaks != null)
            {
                m_tweaksData = _tweaks.Data as VALVAREXTweaksData;
            }
            else
            {
                GameLibrary.Core.Log.DebugLog.LogError("Couldn't find Tweaks Add-on!");
            }
        }

        protected internal override void OnTerminate()
        {
            Clear();
            m_tweaksData = null;
            base.OnTerminate();
        }

        protected internal override void DynamicConfigure()
        {
            base.DynamicConfigure();
            // Items from a previous configure are removed first, so reopening with a different
            // amount does not stack packs.
            Clear();
            if (Configuration == null)
                return;

            B14_NotEnoughCurrencyWindowConfiguration _theCfg = Configuration as B14_NotEnoughCurrencyWindowConfiguration;
            // A new configuration instance is created on each configure, so the store button opens
            // the store on the same currency as this popup.
            CurrencyPopupWindowConfiguration _theConfig = ScriptableObject.CreateInstance<CurrencyPopupWindowConfiguration>();
            _theConfig.ShowHard = _theCfg.CurrencyType == PriceType.HARD_CURRENCY;
            GoStoreButton.WindowConfiguration = _theConfig;
            switch (_theCfg.CurrencyType)
            {
            case PriceType.SOFT_CURRENCY:
                {
                    // Either pack may be INVALID, in which case CreateSoftItem creates nothing for
                    // it. The popup can therefore show zero, one or two items.
                    RecommendedSoftCurrencyPack _pack = m_tweaksData.GetRecommendedSoftCurrencyPack(_theCfg.RequiredAmount);
                    CreateSoftItem(_pack.Pack1);
                    CreateSoftItem(_pack.Pack2);
                }
                break;
            case PriceType.HARD_CURRENCY:
                {
                    RecommendedHardCurrencyPack _pack = m_tweaksData.GetRecommendedHardCurrencyPack(_theCfg.RequiredAmount);
                    CreateHardItem(_pack.Pack1);
                    CreateHardItem(_pack.Pack2);
                }
                break;
            }
        }

        protected internal override void OnHide()
        {
            base.OnHide();
            Clear();
        }

        /// <summary>
        /// Unity completes Destroy at the end of the frame, but the list is emptied right away, so
        /// later calls never destroy the same instance twice.
        /// </summary>
        void Clear()
        {
            foreach (var item in m_createdItems)
            {
                Destroy(item);
            }
            m_createdItems.Clear();
        }

        void CreateSoftItem(PackSoftCurrencyType _packId)
        {
            if(_packId != PackSoftCurrencyType.INVALID)
            {
                // Takes the first soft-currency product with a matching pack id. If none matches,
                // FirstOrDefault returns null and CreateItem skips it.
                CreateItem(Catalog.Products.OfType<TweakableSoftCurrencyWithHardCurrencyInAppPurchaseItem>().FirstOrDefault(_i => _i.PackId == _packId));
            }
        }

        void CreateHardItem(PackHardCurrencyType _packId)
        {
            if (_packId != PackHardCurrencyType.INVALID)
            {
                // Same lookup as for soft currency, over hard-currency products.
                CreateItem(Catalog.Products.OfType<TweakableHardCurrencyInAppPurchaseItem>().FirstOrDefault(_i => _i.PackId == _packId));
            }
        }

        /// <summary>
        /// A missing product or a product without a PrefabUI creates nothing.
        /// </summary>
        void CreateItem(InAppPurchaseItem _item)
        {
            if(_item != null && _item.PrefabUI != null)
            {
                GameObject _instance = Instantiate(_item.PrefabUI, ParentGO);
                m_createdItems.Add(_instance);
            }
        }
    }
}
