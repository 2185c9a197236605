/*
 * Popup controller for the starter-pack bundle. It fills its labels from the product on the buy
 * button, counts down the offer's time once a second while shown, and can switch to a last-chance
 * view. OnInitialize fetches the user's in-app data and subscribes to the config's expiry event,
 * which OnTerminate removes. DynamicConfigure uses up a last chance when the configuration asks
 * for it. OnShow starts the timer coroutine, sends a show analytics event and clears the
 * last-chance flag, and OnHide stops the timer. On expiry the handler either closes the popup or
 * shows the last-chance view.
 */
using DRATAVIO.VALVAREX.Analytics.Data;
using DRATAVIO.VALVAREX.Core.App;
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using GameLibrary.Gameplay.Tweaks.Addons;
using DRATAVIO.VALVAREX.Gameplay.Revenue;
using GameLibrary.Core.Audio.Controller;
using GameLibrary.Core.Extensions;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Core.Utils;
using GameLibrary.OnLine.Time.Utils;
using GameLibrary.Revenue.IAP.Addons;
using GameLibrary.Revenue.IAP.Addons.Config;
using GameLibrary.Revenue.IAP.Addons.Data;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using GameLibrary.Revenue.IAP.SaveGame.Data;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Addons;
using GameLibrary.Core.UI.Windows.Controller;
using System;
using GameLibrary.Revenue.IAP.UI.Windows.Components;
using DRATAVIO.VALVAREX.UI.Components;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    public class B11_BundleWindowViewController : PopupWindowViewController
    {
        public TMP_Text DiscountLabel;
        public TMP_Text StarterPackHeaderLabel;
        public TMP_Text StarterPackHeaderShadowLabel;
        public TMP_Text LastChanceLabel;
        public GameObject TimerParent;
        public TMP_Text TimerLabel;
        public TMP_Text HardCurrencyLabel;
        public TMP_Text CarBlueprintHeaderLabel;
        public TMP_Text CarNameLabel;
        public Image CarImage;
        public TMP_Text BlueprintCountLabel;
        public TMP_Text SoftCurrencyLabel;
        public TMP_Text RealValueLabel;
        public BuyProductButton BuyButton;
        public AvailableCars AvailableCars;
        public AvailableCarClasses AvailableCarClasses;
        public Image CarClassIcon;

        /// <summary>
        /// The product whose expiry and last chance are tracked. The labels read BuyButton.Product
        /// instead.
        /// </summary>
        public TimeLimitedInAppPurchaseItem Product;

        RevenueInAppBackendAddonConfig m_theCfg = null;
        RevenueInAppAddonUserData m_theData = null;
        /// <summary>
        /// Time left on the offer, refreshed by ComputePendingTime. It is zero or negative once the
        /// offer has expired.
        /// </summary>
        TimeSpan m_time2Display;

        /// <summary>
        /// True while time remains. It ends the UpdateTimer loop.
        /// </summary>
        bool CanBeClaim { get { return m_time2Display.TotalSeconds > 0; } }

        protected override void DoTranslateImpl()
        {
            base.DoTranslateImpl();

            // This is a direct cast, so BuyButton.Product must be a StarterPackInAppPurchaseItem
            // or an InvalidCastException is thrown.
            StarterPackInAppPurchaseItem _theProd = (StarterPackInAppPurchaseItem)BuyButton.Product;

            DiscountLabel.text = TranslationMgr.GetString("STR_DISCOUNT", _theProd.Discount);
            StarterPackHeaderLabel.text = StarterPackHeaderShadowLabel.text = TranslationMgr.GetString("STR_BUNDLE_1");
            LastChanceLabel.text = TranslationMgr.GetString("STR_LAST_CHANCE");
            HardCurrencyLabel.text = _theProd.HardCurrencyAmount.ToString("N0");
            CarBlueprintHeaderLabel.text = TranslationMgr.GetString("STR_CAR_BLUEPRINTS");
            CarNameLabel.text = CarInfo.GetDisplayName(_theProd.Car4Blueprint);
            CarImage.sprite = AvailableCars.GetSprite4CarType(_theProd.Car4Blueprint);
            BlueprintCountLabel.text = _theProd.BlueprintQuantity.ToString("N0");
            SoftCurrencyLabel.text = _theProd.SoftCurrencyAmount.ToString("N0");
            // The undiscounted value is Price * 100 / (100 - Discount). A price of 4.99 with a
            // Discount of 50 gives 4.99 * 100 / 50 = 9.98, formatted with two decimals.
            RealValueLabel.text = TranslationMgr.GetString("STR_BUNDLE_REAL_VALUE", string.Format("{0:f2}", _theProd.Price * 100f / (100f - _theProd.Discount)));

            // The car class icon is set only when the tweaks add-on is found. Otherwise it keeps
            // its previous sprite.
            TweaksBackendAddon _tweaks = GameApp.Instance.GetAddon<GameLibrary.Core.Addons.Interfaces.IBackendAddon>(TweaksBackendAddon.ADDON_TOKEN) as TweaksBackendAddon;
            if (_tweaks != null)
            {
                VALVAREXTweaksData _theData = _tweaks.Data as VALVAREXTweaksData;
                CarClassIcon.sprite = AvailableCarClasses.GetSprite4CarClassType(_theData.GetCarClassFromCarId(_theProd.Car4Blueprint));
            }
        }

        protected internal override void OnInitialize()
        {
            base.OnInitialize();
            if(GameApp.IsInstanceValid)
            {
                GameApp _app = GameApp.Instance;
                // Unlike the entry point, GetCurrentUser is used here without a null check.
                m_theData = _app.UserMgr.GetCurrentUser.GetAddonData(RevenueInAppBackendAddon.ADDON_TOKEN) as RevenueInAppAddonUserData;
                if (m_theData == null)
                {
                    GameLibrary.Core.Log.DebugLog.LogError("Invalid data!");
                }
                RevenueInAppBackendAddon _rev = _app.GetAddon<GameLibrary.Core.Addons.Interfaces.IBackendAddon>(RevenueInAppBackendAddon.ADDON_TOKEN) as RevenueInAppBackendAddon;
                if (_rev != null)
                {
                    m_theCfg = _rev.AddonConfig as RevenueInAppBackendAddonConfig;
                    if(m_theCfg != null)
                    {
                        // Subscribed here and removed in OnTerminate, so the handler is not called
                        // after the window is torn down.
                        m_theCfg.OnTimeLimitedProductExpiredEvent.AddListener(OnTimeLimitedProductExpiredEventHandler);
                    }
                }
            }
            else
            {
                GameLibrary.Core.Log.DebugLog.LogError("App is null!");
            }
        }

        protected internal override void OnTerminate()
        {
            // The coroutine was started by its name, and Unity only stops such coroutines through
            // the string overload of StopCoroutine.
            StopCoroutine("UpdateTimer");
            m_theData = null;
            if(m_theCfg != null)
            {
                m_theCfg.OnTimeLimitedProductExpiredEvent.RemoveListener(OnTimeLimitedProductExpiredEventHandler);
                m_theCfg = null;
            }
            base.OnTerminate();
        }

        /// <summary>
        /// When the configuration asks for last chance, the last-chance view is shown and the
        /// chance is used up before the time left is computed.
        /// </summary>
        protected internal override void DynamicConfigure()
        {
	        base.DynamicConfigure();

            if (Configuration != null)
            {
                B11_BundleWindowViewConfiguration _theCfg = Configuration as B11_BundleWindowViewConfiguration;
                if(_theCfg.IsLastChance)
                {
                    OfferLastChance();
                }
            }
            ComputePendingTime();
        }

        protected internal override void OnShow()
        {
            base.OnShow();
            // The timer runs only while the popup is shown. OnHide stops it.
            StartCoroutine("UpdateTimer");

            if (Configuration != null)
            {
                B11_BundleWindowViewConfiguration _theCfg = Configuration as B11_BundleWindowViewConfiguration;

                // Analytics get the access point and the last-chance state before the flag is
                // cleared below.
                new ShowBundleAnalyticsAction(Product.ProductName,
                                              true,
                                              _theCfg.AccessPoint,
                                              _theCfg.IsLastChance).Send();
                // Clearing the flag means a later DynamicConfigure with this configuration does
                // not use up another last chance.
                _theCfg.IsLastChance = false;
            }
            else
            {
                // Without a configuration, the access point is reported as "unknown" and last
                // chance as false.
                new ShowBundleAnalyticsAction(Product.ProductName,
                                              false,
                                              "unknown",
                                              false).Send();
            }
        }

        protected internal override void OnHide()
        {
            base.OnHide();
            StopCoroutine("UpdateTimer");
        }

        IEnumerator UpdateTimer()
        {
            // A single WaitForSeconds instance is reused for every tick.
            WaitForSeconds _helper = new WaitForSeconds(1);

            // Each pass refreshes the time left and the label, then waits one second. The loop
            // ends once the time is no longer positive.
            while(CanBeClaim)
            {
                ComputePendingTime();
                TimerLabel.text = TimeUtils.GetDisplayTime(m_time2Display, false);
                yield return _helper;
            }

        }

        void ComputePendingTime()
        {
            // This runs with no null check, so m_theData must have been set in OnInitialize.
            m_time2Display = m_theData.GetLimitedTimeOffer(Product) - DateTime.UtcNow;
        }

        /// <summary>
        /// The expiry event is raised for any time-limited product. Only events for this window's
        /// Product are acted on.
        /// </summary>
        void OnTimeLimitedProductExpiredEventHandler(TimeLimitedInAppPurchaseItem _product)
        {
            // Closes the popup only when this product expired and no last chance remains, and only
            // if this window is the popup on top. Otherwise, when this window is shown, the
            // last-chance view is shown.
            if (Product == _product && m_theData != null && !m_theData.CanOfferLastChance(Product))
            {
                GameLibrary.Core.UI.Addons.UIBackendAddon _ui = GameApp.Instance.GetAddon<GameLibrary.Core.Addons.Interfaces.IBackendAddon>(UIBackendAddon.ADDON_TOKEN) as UIBackendAddon;
                WindowManager _windowManager = _ui.WindowManager;
                // It goes back only when this window is the top popup, so a popup above it is not
                // closed.
                if (_windowManager.CurrentPopup == Window)
                {
                    _windowManager.Back();
                }
            }
            else if (Product == _product && isActiveAndEnabled)
            {
                OfferLastChance();
            }
        }

        /// <summary>
        /// Hides the timer and shows the last-chance label. It then marks the last chance as used
        /// in the user data and requests a save so that change is stored.
        /// </summary>
        void OfferLastChance()
        {
            TimerParent.SetActive(false);
            LastChanceLabel.gameObject.SetActive(true);
            m_theData.ConsumeLastChance(Product);
            GameApp.Instance.RequestSaveGame(null);
        }
    }
}
