/*
 * Drives the garage car-selection screen. Each configure switches to the selection camera, records
 * the slot's saved car and shows either the configuration's car or the saved car through
 * OnCarChangeEventHandle. That handler also runs on every CarList change while the window is
 * shown: it saves an owned car at once and shows purchase buttons for a car the player doesn't
 * own. The chosen car is copied into the free-view and showcase M250 configurations so those
 * windows open on it. On hide, an unowned selection is reset unless KeepCarOnExit was called after
 * the last configure.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using GameLibrary.Core.Events;
using GameLibrary.Core.App;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.Components;
using GameLibrary.Core.Exceptions;
using GameLibrary.Core.UI;
using GameLibrary.Core.UI.Components;
using GameLibrary.Core.UI.Windows;
using GameLibrary.Core.UI.Windows.Controller;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Core.Utils;
using GameLibrary.Core.SaveGame.Data;
using GameLibrary.Gameplay.Tweaks.Addons;
using DRATAVIO.VALVAREX.State;
using DRATAVIO.VALVAREX.Audio;
using DRATAVIO.VALVAREX.Gameplay.Common.Abstract;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUnlock;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarProgression;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Revenue.Stores;
using DRATAVIO.VALVAREX.GarageCameraSystem;
using DRATAVIO.VALVAREX.SaveGame;
using DRATAVIO.VALVAREX.SaveGame.Data;
using DRATAVIO.VALVAREX.SaveGame.Provider;
using DRATAVIO.VALVAREX.UI.Windows.Components;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    public class M200_GarageWindowViewController : VALVAREXNavigationWindowViewController
    {
        /// <summary>
        /// Target of ApplyCarChange, which opens it with ShowcasePurchaseWindowConfiguration.
        /// </summary>
        [Header("Showcase Purchase")]
        public WindowId ShowcasePurchaseWindow = WindowId.M250_Garage;

        [Header("Garage")]
        public CarInfoProxyList CarList;
        public AvailableCarClasses AvailableCarClasses;

        [Header("Status")]
        public GameObject OwnedCarParent;
        public GameObject NotOwnedParent;
        public Image CarClassIcon;
        public PurchaseCarButton[] PurchaseButtons;
        /// <summary>
        /// Must be an M250_GarageWindowConfiguration, because UpdateAndSaveSlot casts it with as
        /// and writes SelectedCar into it.
        /// </summary>
        public WindowConfiguration ShowcasePurchaseWindowConfiguration;

        [Header("Free View")]
        public WindowConfiguration FreeViewWindowConfiguration;

        [Header("Localization")]
        public TMPro.TMP_Text BlueprintButtonHeaderLabel;
        public TMPro.TMP_Text CarNameLabel;
        public TMPro.TMP_Text CarDescriptionLabel;
        public TMPro.TMP_Text CustomizeButtonLabel;
        public TMPro.TMP_Text CustomizeSubTitleButtonLabel;
        public TMPro.TMP_Text UpgradeButtonLabel;
        public TMPro.TMP_Text UpgradeSubTitleButtonLabel;

        // Data
        VALVAREXTweaksData m_tweakData;
        VALVAREXSlot m_theSlot;

        GarageCameraManager m_cameraManager;

        /// <summary>
        /// m_currentCarType is the car saved as the slot's selection; m_selectedCarType is the one
        /// shown in the list, which may not be owned.
        /// </summary>
        CarType m_currentCarType;
        CarType m_selectedCarType;
        /// <summary>
        /// Cleared on every configure, so a KeepCarOnExit call only affects the next hide.
        /// </summary>
        bool m_keepCarOnExit;

        private bool IsCurrentCar { get { return (m_selectedCarType == m_currentCarType); } }
        /// <summary>
        /// Reads the save data on every access, so it reflects purchases made since the last
        /// change; it needs m_theSlot from OnInitialize.
        /// </summary>
        private bool IsSelectedCarOwned { get { return m_theSlot.GetCarData(m_selectedCarType).Owned.StoredValue; } }

        /// <summary>
        /// Only an unowned selection is reset, because an owned car has already been saved by
        /// OnCarChangeEventHandle.
        /// </summary>
        public void CheckAndResetCar()
        {
            if (!IsSelectedCarOwned)
            {
                CarList.ResetSelection();
            }
        }

        public void KeepCarOnExit()
        {
            m_keepCarOnExit = true;
        }

        /// <summary>
        /// Passing false does nothing. Passing true tries to make the selected car the slot's car,
        /// requests a save and then navigates to the showcase window.
        /// </summary>
        public void ApplyCarChange(bool _save)
        {
            if (_save)
            {
                UpdateAndSaveSlot();

                // Find showcase page to navigate
                WindowMgr.NavigateTo(ShowcasePurchaseWindow, ShowcasePurchaseWindowConfiguration, false, NavigationActionPriority.ExecuteIfReady);
            }
        }

        /// <summary>
        /// The car name and description are not set here; OnCarChangeEventHandle fills them because
        /// they depend on the selection.
        /// </summary>
        protected internal override void OnTranslate()
        {
            base.OnTranslate();
            CustomizeButtonLabel.text = TranslationMgr.GetString("STR_WORKSHOP_BUTTON");
            CustomizeSubTitleButtonLabel.text = TranslationMgr.GetString("STR_WORKSHOP_SUBTITLE_BUTTON");
            UpgradeButtonLabel.text = TranslationMgr.GetString("STR_UPGRADE_BUTTON");
            UpgradeSubTitleButtonLabel.text = TranslationMgr.GetString("STR_UPGRADE_SUBTITLE_BUTTON");
            BlueprintButtonHeaderLabel.text = TranslationMgr.GetString("STR_CAR_BLUEPRINTS");
        }

        protected internal override void OnInitialize()
        {
            base.OnInitialize();

            // Without a GameApp the tweak data, slot and camera manager stay null, and
            // DynamicConfigure uses all three.
            if (!Singleton<GameApp>.IsInstanceValid)
            {
                return;
            }

            GameApp app = Singleton<GameApp>.Instance;
            // The addon is looked up by token and cast with as; its Data must be a
            // VALVAREXTweaksData, or the cast below throws.
            TweaksBackendAddon backend = app.GetAddon<IBackendAddon>(TweaksBackendAddon.ADDON_TOKEN) as TweaksBackendAddon;

            m_tweakData = (VALVAREXTweaksData)backend.Data;

            UserData user = app.UserMgr.GetCurrentUser;
            m_theSlot = user.GetCurrentSlot<VALVAREXSlot>();

            // The scene is searched once per initialize, and the result is kept until OnTerminate.
            m_cameraManager = FindObjectOfType<GarageCameraManager>();
        }

        protected internal override void OnTerminate()
        {
            m_cameraManager = null;
            m_theSlot = null;
            m_tweakData = null;

            base.OnTerminate();
        }

        protected internal override void DynamicConfigure()
        {
            base.DynamicConfigure();

            // Resetting here keeps a KeepCarOnExit call from an earlier showing from carrying over
            // to this one.
            m_keepCarOnExit = false;

            m_cameraManager.ChangeToSelectionCamera();

            // Captured before the handler runs, so IsCurrentCar compares against the car that was
            // saved when the window opened.
            m_currentCarType = m_theSlot.SelectedCarType;

            // The as-cast gives null for a missing configuration or one of another type, and both
            // cases fall back to m_currentCarType.
            M200_GarageWindowConfiguration config = Configuration as M200_GarageWindowConfiguration;
            
            // If no config, evaluate something for the showcase camera
            OnCarChangeEventHandle(config != null ? config.SelectedCar : m_currentCarType);
        }

        protected internal override void OnPreShow(bool _forward)
        {
            base.OnPreShow(_forward);

            // The handler is added at show and removed at hide, so list changes made while the
            // window is hidden are not handled; DynamicConfigure calls the handler directly
            // instead.
            this.CarList.OnCarChangeEvent.AddListener(OnCarChangeEventHandle);
        }

        protected internal override void OnHide()
        {
            // The reset runs before the listener is removed.
            if(!m_keepCarOnExit)
            {
                CheckAndResetCar();
            }

            this.CarList.OnCarChangeEvent.RemoveListener(OnCarChangeEventHandle);

            base.OnHide();
        }

        /// <summary>
        /// Every list change flows through here. It pushes the car into the free-view
        /// configuration and its own, refreshes the texts and class icon, and toggles the owned
        /// and not-owned panels.
        /// </summary>
        private void OnCarChangeEventHandle(CarType _carId)
        {
            // Stored first, because IsCurrentCar, IsSelectedCarOwned and UpdateAndSaveSlot all
            // read this field.
            m_selectedCarType = _carId;

            (FreeViewWindowConfiguration as M250_GarageWindowConfiguration).SelectedCar = _carId;
            // The car M250 wrote into this window's configuration gives way to the one chosen, as
            // each show reads it again.
            M200_GarageWindowConfiguration config = Configuration as M200_GarageWindowConfiguration;
            if (config != null)
            {
                config.SelectedCar = _carId;
            }

            // One class lookup feeds both the description text and the icon.
            CarClassType selectedCarClass = m_tweakData.GetCarClassFromCarId(m_selectedCarType);
            // The text labels are filled only when a translation manager exists; the icon and the
            // panels are updated either way.
            if(TranslationMgr != null)
            {
                // Fill texts
                CarNameLabel.text = CarInfo.GetDisplayName(m_selectedCarType);
                CarDescriptionLabel.text = CarClass.GetDisplayDescription(TranslationMgr, selectedCarClass);
            }
            CarClassIcon.sprite = AvailableCarClasses.GetSprite4CarClassType(selectedCarClass);

            bool carIsOwned = IsSelectedCarOwned;

            // Set panels to active properly
            OwnedCarParent.SetActive(carIsOwned);
            NotOwnedParent.SetActive(!carIsOwned);

            // An owned car is saved as soon as it is selected, with no separate apply step. For
            // example, with saved car A, selecting owned car B makes B the slot's car and requests
            // a save; selecting B again then skips the save because IsCurrentCar is true.
            if (carIsOwned)
            {
                // Save reference
                if(!IsCurrentCar)
                {
                    UpdateAndSaveSlot();
                }
            }
            else
            {
                // When a car has no unlock requirement, the purchase buttons are not updated and
                // keep their state from the previous car.
                CarUnlockRequirement carUnlockRequirement = m_tweakData.GetCarUnlockRequirement(_carId);
                if(carUnlockRequirement != null)
                {
                    // Every purchase button receives the same car and requirement.
                    foreach (PurchaseCarButton btn in PurchaseButtons)
                    {
                        btn.SetRequisite(_carId, carUnlockRequirement);
                    }
                }
            }
        }

        private void UpdateAndSaveSlot()
        {
            // If the slot rejects the car, the saved car and both M250 configurations stay
            // unchanged, but the save below is still requested.
            if (m_theSlot.SelectCarByType(m_selectedCarType))
            {
                m_currentCarType = m_selectedCarType;

                (FreeViewWindowConfiguration as M250_GarageWindowConfiguration).SelectedCar = m_selectedCarType;
                (ShowcasePurchaseWindowConfiguration as M250_GarageWindowConfiguration).SelectedCar = m_selectedCarType;
            }

            Singleton<GameApp>.Instance.RequestSaveGame();
        }
    }
}
