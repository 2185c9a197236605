/*
 * Currency shop popup with two tabs, gold and soft currency, each shown through a parent object
 * holding its store content. DynamicConfigure picks the starting tab from a
 * CurrencyPopupWindowConfiguration's ShowHard flag, and the tab buttons switch between the tabs
 * later. Every switch goes through UpdateUI, so tab buttons and parents always agree.
 * DoTranslateImpl fills the titles, video reward texts and tab labels from the translation
 * manager.
 */
using GameLibrary.Core.App;
using GameLibrary.Core.Audio.Managers;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Core.Utils;
using GameLibrary.OnLine.Time.Addons;
using GameLibrary.Revenue.Ads.Addons;
using GameLibrary.Revenue.Ads.Addons.Config;
using GameLibrary.Revenue.Ads.Backend;
using GameLibrary.Revenue.Ads.Backend.Config;
using GameLibrary.Revenue.Utils;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using GameLibrary.Revenue.Ads.IronSource.Addons;
using GameLibrary.Core.Backend.Config;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    public class B09_CurrencyShopWindowViewController : PopupWindowViewController
    {
        /****************************************************************************/
        //  EXPOSED ATTRIBUTES
        /****************************************************************************/
        public TMP_Text TitleLabel;
        public TMP_Text GoldSubTitleLabel;
        public TMP_Text SoftSubTitleLabel;

        public TMP_Text GoldVideoLabel;
        public TMP_Text GoldVideoButtonLabel;

        public TMP_Text SoftVideoLabel;
        public TMP_Text SoftVideoButtonLabel;

        // WINDOW TABS!
        [Header("StoreParents")]
        public GameObject GoldParentGO;
        /// <summary>
        /// After any UpdateUI call exactly one of the two parents is active.
        /// </summary>
        public GameObject SoftParentGO;

        /// <summary>
        /// The tab of the visible store is made non-interactable, so only the other tab can be
        /// pressed.
        /// </summary>
        [Header("Tabs")]
        public Button GoldCurrencyButton;
        public TMP_Text GoldCurrencyButtonLabel;
        public Button SoftCurrencyButton;
        public TMP_Text SoftCurrencyButtonLabel;

        override protected void DoTranslateImpl() {
            base.DoTranslateImpl();
            TitleLabel.text = TranslationMgr.GetString("STR_STORE");
            GoldSubTitleLabel.text = TranslationMgr.GetString("STR_HC_STORE_NAME");
            SoftSubTitleLabel.text = TranslationMgr.GetString("STR_SC_STORE_NAME");

            GoldVideoLabel.text = TranslationMgr.GetString("STR_HC_REWARD_VIDEO");
            GoldVideoButtonLabel.text = TranslationMgr.GetString("STR_HC_REWARD_BUTTON_VIDEO");

            SoftVideoLabel.text = TranslationMgr.GetString("STR_SC_REWARD_VIDEO");
            SoftVideoButtonLabel.text = TranslationMgr.GetString("STR_SC_REWARD_BUTTON_VIDEO");

            GoldCurrencyButtonLabel.text = TranslationMgr.GetString("STR_GOLD");
            SoftCurrencyButtonLabel.text = TranslationMgr.GetString("STR_COINS");
        }

        /****************************************************************************/
        //  OVERRIDES
        /***************************************************************************/
        override protected internal void DynamicConfigure() {
            base.DynamicConfigure();

            // Without a configuration, tabs and parents keep whatever state they have in the
            // scene.
            if (Configuration!=null) {
                // Direct cast, so any other WindowConfiguration type here throws
                // InvalidCastException.
                CurrencyPopupWindowConfiguration cfg = (CurrencyPopupWindowConfiguration)Configuration;

                UpdateUI(cfg.ShowHard);
            }
        }

        /****************************************************************************/
        //  INTERACTION
        /****************************************************************************/
        public void OnShowGoldClickEventHandler() {
            UpdateUI(true);
        }
        public void OnShowSoftClickEventHandler() {
            UpdateUI(false);
        }

        private void UpdateUI(bool _showGold) {
            // Example: _showGold true disables the gold tab button, enables the soft one, shows
            // GoldParentGO and hides SoftParentGO.
            GoldCurrencyButton.interactable = !_showGold;
            SoftCurrencyButton.interactable = _showGold;

            GoldParentGO.SetActive(_showGold);
            SoftParentGO.SetActive(!_showGold);
        }

    }
}
