/*
 * Drives the car configuration window, which has an upgrade panel and a workshop (paint) panel and
 * moves the garage camera to match the panel shown. OnInitialize caches the window manager, tweak
 * data, wallet and save slot. DynamicConfigure then reads the current car, shows its rank,
 * restores the colour state (optionally from the window configuration) and picks a panel. The
 * window tracks two colours: the one applied to the car and the one being previewed. Whenever they
 * differ, Back, Next and switching to the upgrade panel open the B22 confirm popup, whose apply,
 * purchase and discard events this window listens to while shown.
 */
using DRATAVIO.VALVAREX.GarageCameraSystem;
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Revenue;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUpgrade;
using DRATAVIO.VALVAREX.SaveGame.Data;
using DRATAVIO.VALVAREX.UI.Components;
using DRATAVIO.VALVAREX.UI.Specific;
using DRATAVIO.VALVAREX.UI.Windows.Components.C03_CarConfig;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Localization.Addons;
using GameLibrary.Core.UI.Addons;
using GameLibrary.Core.UI.Windows.Controller;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Core.Utils;
using GameLibrary.Gameplay.Tweaks.Addons;
using UnityEngine;
using UnityEngine.UI;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    //--------------------------------------
    // Classes
    //--------------------------------------
    public class C03_CarConfigWindowViewController : NavigationWindowViewController
    {
        #region Public Attibutes

        #region Upgrade
        /// <summary>
        /// Panel shown in upgrade mode; UpgradeButton is made non-interactable while this panel is
        /// active so it only works as a way back from the workshop.
        /// </summary>
        [Header("Upgrade")]
        public GameObject UpgradeRootGO;
        public Image CarClassIcon;
        public TMPro.TMP_Text CarNameLabel;
        public TMPro.TMP_Text RankTitleLabel;
        public TMPro.TMP_Text CarRankLabel;
        public Button UpgradeButton;
        public TMPro.TMP_Text UpgradeButtonLabel;

        /// <summary>
        /// Maps the car's class, looked up from tweak data in DoTranslateImpl, to the icon sprite
        /// shown in CarClassIcon.
        /// </summary>
        public AvailableCarClasses CarClasses;
        #endregion Upgrade

        #region Workshop
        [Header("Workshop")]
        public GameObject WorkshopRootGO;
        public TMPro.TMP_Text WorkshopTitleLabel;
        public Button WorkshopButton;
        public TMPro.TMP_Text WorkshopButtonLabel;
        public GameObject BuyPaintGameObject;
        public Button ApplyPaintButton;
        public TMPro.TMP_Text ApplyPaintLabel;
        public TMPro.TMP_Text BuyPaintLabel;
        public TMPro.TMP_Text BuyPaintPriceLabel;
        /// <summary>
        /// Source of the purchase item for each colour, used by OnPurchaseColorClick.
        /// </summary>
        public AvailableCarColors AvailableCarColors;
        public CarColorList CarColorList;
        /// <summary>
        /// Shared configuration handed to the B22 confirm window; ShowConfirmPopup fills its
        /// ownership and price before navigating, and its click events are wired in OnPreShow.
        /// </summary>
        public B22_CustomizationConfirmWindowConfiguration CustomizationConfirmConfiguration;
        /// <summary>
        /// Updated with both colours on every colour change, so a window opened with this
        /// configuration can restore the pending preview through DynamicConfigure.
        /// </summary>
        public C03_CarConfigWindowConfiguration FreeViewReturnConfiguration;

        #endregion Workshop

        #region Common
        [Header("Common")]
        public GameObject UpgradeRoot;
        public GameObject CustomizationRoot;
        public TMPro.TMP_Text NextButtonLabel;
        public TMPro.TMP_Text RewardButtonLabel;
        #endregion Common


        #region FTUE
        [Header("FTUE")]
        public GameObject FTUE_Root;
        public TMPro.TMP_Text FTUE_UpgradeLabel;
        [Space]
        public TMPro.TMP_Text FTUE_UpgradeSpeedLabel;
        public TMPro.TMP_Text FTUE_UpgradeBrakeLabel;
        public TMPro.TMP_Text FTUE_UpgradeControlLabel;
        #endregion FTUE

        #endregion Public Attibutes

        #region Private Attributes
        /// <summary>
        /// Found again on each DynamicConfigure and dropped in OnHide, so camera calls only work
        /// between those two.
        /// </summary>
        private GarageCameraManager m_cameraManager = null;
        private WindowManager m_windowMgr = null;
        private VALVAREXTweaksData m_tweakData = null;
        private VALVAREXWallet m_theWallet = null;
        private VALVAREXSlot m_theSlot = null;
        private CarData m_carData = null;
        /// <summary>
        /// m_currentCarColor is the colour applied to the car; m_selectedCarColor is the one being
        /// previewed. When they differ, a colour change is pending.
        /// </summary>
        private DRATAVIO.VALVAREX.Gameplay.Common.Enums.CarColorType m_currentCarColor, m_selectedCarColor;

        #endregion Private Attributes

        #region ViewController implementation
        /// <summary>
        /// Reads m_carData, which DynamicConfigure sets, so the car name and class icon depend on
        /// that having run.
        /// </summary>
        protected override void DoTranslateImpl()
        {
            base.DoTranslateImpl();

            WorkshopTitleLabel.text = TranslationMgr.GetString("STR_WORKSHOP_BUTTON");
            ApplyPaintLabel.text = TranslationMgr.GetString("STR_APPLY_CHANGES");
            RankTitleLabel.text = TranslationMgr.GetString("STR_RANK");
            BuyPaintLabel.text = TranslationMgr.GetString("STR_BUY_PAINT");
            RewardButtonLabel.text = TranslationMgr.GetString("STR_REWARDS_BUTTON");

            UpgradeButtonLabel.text = TranslationMgr.GetString("STR_UPGRADE_BUTTON");
            WorkshopButtonLabel.text = TranslationMgr.GetString("STR_WORKSHOP_BUTTON");
            NextButtonLabel.text = TranslationMgr.GetString("STR_NEXT_BUTTON");


            FTUE_UpgradeLabel.text = TranslationMgr.GetString("STR_UNLOCK_UPGRADES");

            CarNameLabel.text = CarInfo.GetDisplayName(m_carData.CarType);

            // Resolves the car type to its class through tweak data, then to a sprite through
            // CarClasses.
            CarClassIcon.sprite = CarClasses.GetSprite4CarClassType(m_tweakData.GetCarClassFromCarId(m_carData.CarType));

            // The three stat hints share a single translated string.
            FTUE_UpgradeSpeedLabel.text = FTUE_UpgradeBrakeLabel.text = FTUE_UpgradeControlLabel.text = TranslationMgr.GetString("STR_FTUE_YOU_CAN_UPGRADE_CAR");
        }



        /// <summary>
        /// Fills the cached services only when the GameApp singleton is valid; otherwise they stay
        /// null and later calls that use them fail.
        /// </summary>
        protected internal override void OnInitialize()
        {
            base.OnInitialize();
            if (Singleton<GameApp>.IsInstanceValid)
            {
                GameApp game = Singleton<GameApp>.Instance;
                // Addons are fetched by token through the generic interface and cast to the
                // concrete backend type; a failed cast leaves the field null.
                UIBackendAddon uiAddon = game.GetAddon<GameLibrary.Core.Addons.Interfaces.IBackendAddon>(UIBackendAddon.ADDON_TOKEN) as UIBackendAddon;
                m_windowMgr = uiAddon.WindowManager;
                TweaksBackendAddon tweakAddon = game.GetAddon<GameLibrary.Core.Addons.Interfaces.IBackendAddon>(TweaksBackendAddon.ADDON_TOKEN) as TweaksBackendAddon;
                m_tweakData = tweakAddon.Data as VALVAREXTweaksData;
                GameLibrary.Core.SaveGame.Data.UserData userData = game.UserMgr.GetCurrentUser;
                m_theWallet = userData.Wallet as VALVAREXWallet;
                m_theSlot = userData.GetCurrentSlot<VALVAREXSlot>();
            }
        }



        /// <summary>
        /// Clears the cached references before the base teardown. m_carData and m_cameraManager are
        /// handled elsewhere.
        /// </summary>
        protected internal override void OnTerminate()
        {
            m_theSlot = null;
            m_theWallet = null;
            m_tweakData = null;
            m_windowMgr = null;
            base.OnTerminate();
        }



        protected internal override void DynamicConfigure()
        {
            base.DynamicConfigure();

            bool startOnCustomizationCamera = false;
            if (Configuration != null)
            {
                // The configuration must be a C03_CarConfigWindowConfiguration; any other type
                // throws on this cast.
                C03_CarConfigWindowConfiguration conf = (C03_CarConfigWindowConfiguration)Configuration;
                startOnCustomizationCamera = conf.StartOnCustomization;
            }

            // Find the camera manager.
            m_cameraManager = GameObject.FindObjectOfType<GarageCameraManager>();
            // Get the car.
            m_carData = m_theSlot.CurrentCarData;

            // Update Rank.
            UpdateCarRank();

            // Both colours start from the one saved on the car. A configuration value other than
            // INVALID overrides either one, so a window returning with SelectedCarColor set to a
            // different colour reopens with that change still pending.
            m_currentCarColor = m_carData.SelectedCarColor;
            m_selectedCarColor = m_currentCarColor;
            if (Configuration != null)
            {
                C03_CarConfigWindowConfiguration conf = (C03_CarConfigWindowConfiguration)Configuration;
                if (conf.CurrentCarColor != CarColorType.INVALID)
                {
                    m_currentCarColor = conf.CurrentCarColor;
                }
                if (conf.SelectedCarColor != CarColorType.INVALID)
                {
                    m_selectedCarColor = conf.SelectedCarColor;
                }
            }

            // Passes the selected colour through the normal handler so the price, the Apply/Buy
            // controls and FreeViewReturnConfiguration all match the restored state.
            OnCarColorChangeEventHandle(m_selectedCarColor);

            // The camera switch runs once the colours are set, as Change2UpgradeCamera compares
            // them.
            if (startOnCustomizationCamera)
            {
                Change2CustomizationCamera();
            }
            else
            {
                // If the configuration restored a pending colour, this opens the confirm popup
                // instead of showing the upgrade panel.
                Change2UpgradeCamera();
            }
        }



        /// <summary>
        /// Listeners are added here and removed in OnHide, so the confirm popup's buttons reach
        /// this window only between show and hide.
        /// </summary>
        protected internal override void OnPreShow(bool _forward)
        {
            base.OnPreShow(_forward);
            CustomizationConfirmConfiguration.OnDiscardClickEvent.AddListener(OnDiscardClickEventHandler);
            CustomizationConfirmConfiguration.OnApplyClickEvent.AddListener(OnApplyColorChangeClick);
            CustomizationConfirmConfiguration.OnPurchaseClickEvent.AddListener(OnPurchaseColorClick);

            // The FTUE hint is evaluated on every show, so it reflects the wallet and car as they
            // are at that moment.
            FTUE_Need2PickBox4Upgrade();
        }



        protected internal override void OnHide()
        {
            CustomizationConfirmConfiguration.OnApplyClickEvent.RemoveListener(OnApplyColorChangeClick);
            CustomizationConfirmConfiguration.OnPurchaseClickEvent.RemoveListener(OnPurchaseColorClick);
            CustomizationConfirmConfiguration.OnDiscardClickEvent.RemoveListener(OnDiscardClickEventHandler);
            m_cameraManager = null;
            base.OnHide();
        }
        #endregion ViewController implementation

        #region Public API

        #region Upgrade
        /// <summary>
        /// True when no colour change is pending.
        /// </summary>
        private bool IsCurrentColor { get { return (m_selectedCarColor == m_currentCarColor); } }
        /// <summary>
        /// A colour counts as owned when the car can no longer purchase it.
        /// </summary>
        private bool IsSelectedColorOwned { get { return !m_carData.CanPurchaseColor(m_selectedCarColor); } }

        public void UpdateCarRank()
        {
            // Shows "current/max", for example rank 3 of a car whose tweak maximum is 10 gives
            // "3/10".
            CarRankLabel.text = string.Format("{0}/{1}", m_carData.CurrentRank, m_tweakData.GetMaxCarRank(m_carData.CarType));
        }
        #endregion Upgrade



        #region Event handlers
        /// <summary>
        /// With a pending colour the confirm popup opens and the player stays here. Otherwise this
        /// window is popped and the garage is opened.
        /// </summary>
        public void OnTopBackBackClickEventHandler()
        {
            if ( !IsCurrentColor )
            {
                ShowConfirmPopup();
            }
            else
            {
                m_windowMgr.Back(false, NavigationActionPriority.ExecuteIfReady);
                m_windowMgr.NavigateTo(WindowId.C02_Garage, null, false, NavigationActionPriority.ExecuteIfReady);
            }
        }



        /// <summary>
        /// A pending colour blocks leaving for the mode selection screen until the popup resolves
        /// it.
        /// </summary>
        public void OnNextClickEventHandler()
        {
            if ( !IsCurrentColor )
            {
                ShowConfirmPopup();
            }
            else
            {
                m_windowMgr.NavigateTo(WindowId.A03_ModeSelectionZones, null, false, NavigationActionPriority.ExecuteIfReady);
            }
        }



        /// <summary>
        /// Only on a true result from GivePurchase does the purchase get logged with its
        /// soft-currency price and the colour applied; a false result leaves every colour and
        /// control unchanged.
        /// </summary>
        public void OnPurchaseColorClick()
        {
            TweakableCarPaintInAppPurchaseItem iap = AvailableCarColors.GetCarColor4CarColor(m_selectedCarColor).PurchaseItem;
            if ( iap.GivePurchase() )
            {
                // Log analytics.
                new DRATAVIO.VALVAREX.Analytics.Data.CarCustomizationBoughtAnalyticsAction(m_carData.CarType, iap.ProductName, PriceType.SOFT_CURRENCY, iap.Price).Send();

                OnApplyColorChangeClick();

                CarColorList.Refresh();
            }
        }



        /// <summary>
        /// Writes the previewed colour into both the cached current colour and the saved car data,
        /// then requests a save. Rerunning the colour handler afterwards hides Apply, because the
        /// two colours now match, and the list refresh updates each cell's locked and active
        /// gizmos.
        /// </summary>
        public void OnApplyColorChangeClick()
        {
            m_currentCarColor = m_theSlot.CurrentCarData.SelectedCarColor = m_selectedCarColor;

            Singleton<GameApp>.Instance.RequestSaveGame( null );

            OnCarColorChangeEventHandle(m_selectedCarColor);

            CarColorList.Refresh();
        }



        /// <summary>
        /// Stores the colour as the preview and rebuilds the paint controls. For example, selecting
        /// an unowned colour shows the Buy panel with its price and hides Apply, while selecting an
        /// owned colour that differs from the applied one shows Apply only.
        /// </summary>
        public void OnCarColorChangeEventHandle(CarColorType _color)
        {
            m_selectedCarColor = _color;

            BuyPaintPriceLabel.text = m_tweakData.GetCarPaintCustomization(m_selectedCarColor).SoftCurrenctPrice.ToString();

            ApplyPaintButton.gameObject.SetActive(IsSelectedColorOwned && !IsCurrentColor);

            BuyPaintGameObject.SetActive(!IsSelectedColorOwned);

            // Kept null-safe because the return configuration is optional in the inspector.
            if (FreeViewReturnConfiguration != null)
            {
                FreeViewReturnConfiguration.SelectedCarColor = m_selectedCarColor;
                FreeViewReturnConfiguration.CurrentCarColor = m_currentCarColor;
            }
        }



        /// <summary>
        /// Switching to upgrades is blocked while a colour change is pending; the popup is shown
        /// instead and the workshop stays visible.
        /// </summary>
        public void Change2UpgradeCamera()
        {
            if ( !IsCurrentColor )
            {
                ShowConfirmPopup();
            }
            else
            {
                UpgradeRootGO.SetActive(true);
                UpgradeButton.interactable = false;

                WorkshopRootGO.SetActive(false);
                WorkshopButton.interactable = true;

                m_cameraManager.ChangeToUpgradeCamera();
            }
        }



        /// <summary>
        /// Entering the workshop is never blocked, since any pending colour belongs to the
        /// workshop.
        /// </summary>
        public void Change2CustomizationCamera()
        {
            UpgradeRootGO.SetActive(false);
            UpgradeButton.interactable = true;

            WorkshopRootGO.SetActive(true);
            WorkshopButton.interactable = false;

            m_cameraManager.ChangeToPaintJobCamera();
        }



        /// <summary>
        /// Hands ownership and the current price string to the B22 window through the shared
        /// configuration before navigating to it.
        /// </summary>
        private void ShowConfirmPopup()
        {
            CustomizationConfirmConfiguration.ColorIsOwned = IsSelectedColorOwned;
            CustomizationConfirmConfiguration.PaintPrice = m_tweakData.GetCarPaintCustomization(m_selectedCarColor).SoftCurrenctPrice.ToString();
            m_windowMgr.NavigateTo(WindowId.B22_CustomizationConfirm, CustomizationConfirmConfiguration, false, NavigationActionPriority.ExecuteIfReady);
        }



        /// <summary>
        /// CarColorList reselects the colour saved on the car and re-raises its change handling,
        /// which drops the preview.
        /// </summary>
        private void OnDiscardClickEventHandler()
        {
            CarColorList.ResetSelection();
        }
        #endregion Event handlers
        #endregion Public API

        #region FTUE2
        /// <summary>
        /// While no stat can be upgraded, the hint shows until its FTUE action is done. Once any
        /// stat can be upgraded, the hint hides and an unfinished action is discarded through a
        /// coroutine on this component.
        /// </summary>
        private void FTUE_Need2PickBox4Upgrade()
        {
            VALVAREXFTUEAction theAction = m_theSlot.FTUEData.Need2Show_C03_Upgrade_Panel;

            if (!CanUpgradeCar())
            {
                FTUE_Root.SetActive(!theAction.ActionIsDone);
            }
            else
            {
                FTUE_Root.SetActive(false);
                if (!theAction.ActionIsDone)
                {
                    StartCoroutine(theAction.Discard());
                }
            }
        }



        /// <summary>
        /// True if at least one of brake, power or handling has a next level whose requisites are
        /// met; evaluation stops at the first stat that qualifies.
        /// </summary>
        private bool CanUpgradeCar()
        {

            return CanUpgradeStat(UpgradeType.BRAKE, m_carData.BrakeUpgradeLevel.StoredValue) || 
                CanUpgradeStat(UpgradeType.POWER, m_carData.SpeedUpdadeLevel.StoredValue) ||
                CanUpgradeStat(UpgradeType.HANDLING, m_carData.HandlingUpgradeLevel.StoredValue);
        }



        private bool CanUpgradeStat(UpgradeType _type, int _level)
        {
            UpgradeLevel nextUpgradeLevel = m_tweakData.GetUpgradeRequisitesForStatAndLevel(m_carData.CarType, _type, _level);
            // A null next level means the stat has no further upgrade level, which counts as not
            // upgradable.
            return  nextUpgradeLevel == null ? false : nextUpgradeLevel.IsFullFilled(m_theWallet, m_carData, false);
        }
        #endregion FTUE2
    }
}
