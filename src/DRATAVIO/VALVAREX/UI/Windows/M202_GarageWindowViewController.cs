/*
 * Drives the paint screen for the slot's current car. Each configure switches to the paint camera,
 * binds m_carData to the current car and shows either the configured colour or the car's own
 * colour through OnCarColorChangedEventHandle. That handler also runs on every CarColorList change
 * while the window is shown. An owned colour is applied and saved immediately, while an unowned
 * colour shows a priced purchase button; buying through OnPurchaseColorClickEventHandler applies
 * the colour and refreshes the grid. On hide, an unowned selection is reset unless KeepCarOnExit
 * was called after the last configure.
 */
using UnityEngine;
using GameLibrary.Core.App;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.Events;
using GameLibrary.Core.SaveGame.Data;
using GameLibrary.Core.UI;
using GameLibrary.Core.UI.Sound;
using GameLibrary.Core.UI.Windows;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Core.Utils;
using GameLibrary.Gameplay.Tweaks.Addons;
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarPaintCustomization;
using DRATAVIO.VALVAREX.UI.Windows.Components;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    public class M202_GarageWindowViewController : VALVAREXNavigationWindowViewController
    {
        public AvailableCarColors AvailableCarColors;
        public CarColorProxyList CarColorList;

        public UnityEngine.UI.Button PurchaseButton;
        public TMPro.TMP_Text PurchaseButtonLabel;

        [Header("Free View")]
        public WindowConfiguration FreeViewWindowConfiguration;

        GarageCameraSystem.GarageCameraManager m_cameraManager;

        Gameplay.Tweaks.VALVAREXTweaksData m_tweakData;
        SaveGame.Data.VALVAREXWallet      m_theWallet;
        SaveGame.Data.VALVAREXSlot        m_theSlot;
        /// <summary>
        /// Rebound on every configure, so ownership checks and purchases refer to the car that was
        /// current when the window opened.
        /// </summary>
        SaveGame.Data.CarData             m_carData;

        private bool IsCurrentColor { get { return (m_selectedCarColor == m_currentCarColor); } }
        /// <summary>
        /// A colour counts as owned when the car data reports that it can't be purchased.
        /// </summary>
        private bool IsSelectedColorOwned { get { return !m_carData.CanPurchaseColor(m_selectedCarColor); } }

        /// <summary>
        /// m_currentCarColor is the colour applied to the car and saved; m_selectedCarColor is the
        /// colour being previewed.
        /// </summary>
        CarColorType m_currentCarColor;
        CarColorType m_selectedCarColor;
        bool m_keepCarOnExit;

        public void CheckAndResetCarColor()
        {
            // An owned colour has already been applied by the change handler, so only an unowned
            // preview is reset.
            if (IsSelectedColorOwned == false)
            {
                CarColorList.ResetSelection();
            }
        }

        public void KeepCarOnExit()
        {
            m_keepCarOnExit = true;
        }

        /// <summary>
        /// Nothing changes when GivePurchase returns false. On success the colour is applied first;
        /// the handler then runs again and re-checks ownership for the purchase button, and it does
        /// not apply the colour again because the selected colour is already current.
        /// </summary>
        public void OnPurchaseColorClickEventHandler()
        {
            var purchaseItem = AvailableCarColors.GetCarColor4CarColor(m_selectedCarColor).PurchaseItem;
            if(purchaseItem.GivePurchase())
            {
                // Analytics
                new Analytics.Data.CarCustomizationBoughtAnalyticsAction(m_carData.CarType, purchaseItem.ProductName, Gameplay.Common.Enums.PriceType.SOFT_CURRENCY, purchaseItem.Price).Send();

                ApplyColorChange();

                // Update ui
                OnCarColorChangedEventHandle(m_selectedCarColor);

                // Refresh grid
                CarColorList.Refresh();
            }
        }

        public void OnCancelClickEventHandler()
        {
            CheckAndResetCarColor();
        }

        protected internal override void OnInitialize()
        {
            base.OnInitialize();

            // Without a GameApp the tweak data, slot and camera manager stay null, and
            // DynamicConfigure uses them.
            if (Singleton<GameApp>.IsInstanceValid == false)
            {
                return;
            }

            var gameApp = Singleton<GameApp>.Instance;
            // Unlike M200, this is a direct cast, so an addon of another type throws here rather
            // than giving null.
            var tweaksAddon = (TweaksBackendAddon)gameApp.GetAddon<IBackendAddon>(TweaksBackendAddon.ADDON_TOKEN);
            m_tweakData = (Gameplay.Tweaks.VALVAREXTweaksData)tweaksAddon.Data;

            UserData user = gameApp.UserMgr.GetCurrentUser;
            m_theWallet = (SaveGame.Data.VALVAREXWallet)user.Wallet;
            m_theSlot = user.GetCurrentSlot<SaveGame.Data.VALVAREXSlot>();

            m_cameraManager = FindObjectOfType<GarageCameraSystem.GarageCameraManager>();
        }

        protected internal override void OnTerminate()
        {
            m_cameraManager = null;
            m_theSlot = null;
            m_theWallet = null;
            m_tweakData = null;

            base.OnTerminate();
        }

        protected internal override void DynamicConfigure()
        {
            base.DynamicConfigure();

            // Resetting here keeps a KeepCarOnExit call from an earlier showing from carrying
            // over.
            m_keepCarOnExit = false;

            m_cameraManager.ChangeToPaintJobCamera();

            //Refresh car bound
            m_carData = m_theSlot.CurrentCarData;

            (FreeViewWindowConfiguration as M250_GarageWindowConfiguration).SelectedCar = m_carData.CarType;

            // Indicate current one
            m_currentCarColor = m_carData.SelectedCarColor;

            // This is a hard cast, so a configuration of another type throws here. A null
            // configuration, or one with no colour set, falls back to the current colour.
            M202_GarageWindowConfiguration config = (M202_GarageWindowConfiguration)Configuration;

            // If no config, evaluate something for the showcase camera
            OnCarColorChangedEventHandle(config != null && config.SelectedCarColor != CarColorType.INVALID ? config.SelectedCarColor : m_currentCarColor);
        }

        protected internal override void OnPreShow(bool _forward)
        {
            base.OnPreShow(_forward);

            // The handler is added at show and removed at hide, so colour changes are handled only
            // while the window is shown.
            this.CarColorList.OnCarColorChangedEvent.AddListener(OnCarColorChangedEventHandle);
        }

        protected internal override void OnHide()
        {
            if (!m_keepCarOnExit)
            {
                CheckAndResetCarColor();
            }

            this.CarColorList.OnCarColorChangedEvent.RemoveListener(OnCarColorChangedEventHandle);

            base.OnHide();
        }

        private void OnCarColorChangedEventHandle(Gameplay.Common.Enums.CarColorType _color)
        {
            // Stored first, because both ownership properties and ApplyColorChange read this
            // field.
            m_selectedCarColor = _color;

            (FreeViewWindowConfiguration as M250_GarageWindowConfiguration).SelectedCarColor = _color;

            bool colorOwned = IsSelectedColorOwned;
            // Only an owned colour that differs from the applied one is saved. For example, with
            // colour A applied, selecting owned colour B makes B current and requests a save;
            // selecting an unowned colour only previews it.
            if (colorOwned && !IsCurrentColor)
            {
                ApplyColorChange();
            }

            PurchaseButton.gameObject.SetActive(!colorOwned);
            // The price label is set for every colour, owned or not, so the tweak data needs a
            // paint entry for each colour the list can show.
            PurchaseButtonLabel.text = m_tweakData.GetCarPaintCustomization(m_selectedCarColor).SoftCurrenctPrice.ToString();
        }

        /// <summary>
        /// Writes the colour to the slot's current car data and to the free-view configuration,
        /// then requests a save; the analytics call is made by the purchase handler, not here.
        /// </summary>
        private void ApplyColorChange()
        {
            m_currentCarColor = m_selectedCarColor;

            (FreeViewWindowConfiguration as M250_GarageWindowConfiguration).SelectedCarColor = m_selectedCarColor;
            m_theSlot.CurrentCarData.SelectedCarColor = m_selectedCarColor;

            Singleton<GameApp>.Instance.RequestSaveGame();
        }
    }
}
