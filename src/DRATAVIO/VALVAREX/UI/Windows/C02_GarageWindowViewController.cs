/*
 * Drives the garage screen, where the player browses cars, sees the selected car's class icon and
 * name, and buys locked cars. OnInitialize caches the tweaks addon and the current save slot.
 * DynamicConfigure then loads the slot's current car into the labels, selects that car in the list
 * and writes the owned-car counter. While the window is shown, the list's selection-count event
 * drives OnSelectedCountChangeEventHandler, which stores the chosen car in the slot, refreshes the
 * panel, and either enables Next or sets up the purchase buttons. A successful purchase refreshes
 * the counter and navigates to the purchase confirmation window.
 */
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.GarageCameraSystem;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUnlock;
using DRATAVIO.VALVAREX.SaveGame.Data;
using DRATAVIO.VALVAREX.UI.Loading;
using DRATAVIO.VALVAREX.UI.Windows.Components.C02_Garage;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Windows.Controller;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Core.Utils;
using GameLibrary.Gameplay.Tweaks.Addons;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    public class C02_GarageWindowViewController : NavigationWindowViewController
    {
        public AvailableCarClasses CarClasses;

        public CarInfoList CarList;
        public TMP_Text CountLabel;

        public GameObject carLockedObject;
        public Image carIcon;

        public TMP_Text PurchaseWithBlueprintButtonMainTitle;
        public TMP_Text PurchaseWithBlueprintButtonMainSubTitle;
        public TMP_Text PurchaseWithBlueprintButtonClassLabel;
        public TMP_Text PurchaseWithBlueprintButtonCarNameLabel;
        public Image PurchaseWithBlueprintButtonIcon;

        public TMP_Text carNameLabel;

        public TMP_Text RewardButtonLabel;

        public Button NextButton;
        public TMP_Text NextButtonLabel;

        public CarInfoPanelController CarInfoPanelController;

        public PurchaseCarButton[] PurchaseButtons;
        public WindowConfiguration PurchaseConfirmationWindowConfiguration;

        private TweaksBackendAddon m_theTweaksAddon;
        /// <summary>
        /// Save slot of the current user. It is null when GameApp was not valid at initialize, and
        /// then DynamicConfigure does nothing.
        /// </summary>
        private VALVAREXSlot m_theSlot;

        [Header("FTUE")] public TMP_Text CanPurchaseSecondCarLabel;

        private void Awake()
        {
        }

        protected override void DoTranslateImpl()
        {
            base.DoTranslateImpl();

            PurchaseWithBlueprintButtonMainSubTitle.text = PurchaseWithBlueprintButtonMainTitle.text = TranslationMgr.GetString("STR_CAR_BLUEPRINTS");
            RewardButtonLabel.text = TranslationMgr.GetString("STR_REWARD");
            NextButtonLabel.text = TranslationMgr.GetString("STR_NEXT_BUTTON");
            CanPurchaseSecondCarLabel.text = TranslationMgr.GetString("STR_FTUE_PURCHASE_WITH_BLUEPRINT_SECOND_CAR");
        }

        protected internal override void OnInitialize()
        {
            base.OnInitialize();
            if (!Singleton<GameApp>.IsInstanceValid) return;
            GameApp app = Singleton<GameApp>.Instance;
            m_theTweaksAddon = app.GetAddon<IBackendAddon>(TweaksBackendAddon.ADDON_TOKEN) as TweaksBackendAddon;

            m_theSlot = app.UserMgr.GetCurrentUser.GetCurrentSlot<VALVAREXSlot>();
        }

        protected internal override void OnTerminate()
        {
            m_theSlot = null;
            m_theTweaksAddon = null;
            base.OnTerminate();
        }

        protected internal override void StaticConfigure()
        {
            base.StaticConfigure();
            // The purchase buttons start hidden. Only the selection handler configures them,
            // through SetRequisite, for a locked car that has an unlock requirement.
            HidePurchaseButtons();
        }

        protected internal override void DynamicConfigure()
        {
            base.DynamicConfigure();
            if (m_theSlot == null)
            {
                return;
            }

            LoadCarData();
            CarList.SelectCar(m_theSlot.SelectedCarType);
            UpdateOwnedCarCounter();
        }

        protected internal override void OnPreShow(bool _forward)
        {
            base.OnPreShow(_forward);

            // Added on each show and removed in OnHide, so list selection events reach this window
            // only while it is shown.
            CarList.OnSelectedCountChangeEvent.AddListener(OnSelectedCountChangeEventHandler);
        }

        protected internal override void OnShow()
        {
            base.OnShow();
            OnLoadFinishedEventHandler();
        }

        protected internal override void OnForeground()
        {
            base.OnForeground();
            // Re-runs the selection logic with the current selection size, so the slot, labels and
            // buttons match the list again when the window returns to the foreground.
            OnSelectedCountChangeEventHandler(CarList.GetSelectedItems.Length);
        }

        protected internal override void OnHide()
        {
            CarList.OnSelectedCountChangeEvent.RemoveListener(OnSelectedCountChangeEventHandler);
            base.OnHide();
        }

        /// <summary>
        /// Switches any GarageCameraManager found in the scene to the selection camera; it does
        /// nothing when none exists.
        /// </summary>
        private static void OnLoadFinishedEventHandler()
        {
            GarageCameraManager theCamSystem = FindObjectOfType<GarageCameraManager>();
            if (theCamSystem != null)
            {
                theCamSystem.ChangeToSelectionCamera();
            }
        }

        public void OnClickCarLeftButtonClick()
        {
            CarList.SelectPrevious();
        }

        public void OnClickCarRightButtonClick()
        {
            CarList.SelectNext();
        }

        /// <summary>
        /// Called with the purchase outcome; a failed purchase changes nothing here.
        /// </summary>
        public void OnPurchaseCarEventHandler(bool _success)
        {
            if (_success)
            {
                UpdateOwnedCarCounter();
                WindowMgr.NavigateTo(WindowId.C04_CarPurchaseConfirmation, PurchaseConfirmationWindowConfiguration, false, NavigationActionPriority.ExecuteIfReady);
            }
        }

        private void UpdateOwnedCarCounter()
        {
            // Shows owned cars over all cars in the list's data. For example, 3 owned out of 12
            // entries reads "3/12".
            CountLabel.text = $"{m_theSlot.OwnedCarCount}/{CarList.Cars.Cars.Length}";
        }

        private void LoadCarData()
        {
            // Reads the slot's current car, not the list selection, so the handler calls
            // SelectCarByType before this to show the newly chosen car.
            CarType sc = m_theSlot.CurrentCarData.CarType;
            carNameLabel.text = CarInfo.GetDisplayName(sc);

            VALVAREXTweaksData tweakData = (VALVAREXTweaksData)m_theTweaksAddon.Data;
            CarClassType cc = tweakData.GetCarClassFromCarId(sc);

            carIcon.sprite = CarClasses.GetSprite4CarClassType(cc);
            // The panel is optional; Unity's object truth test skips it when it is unassigned or
            // destroyed.
            if (this.CarInfoPanelController)
            {
                this.CarInfoPanelController.Configure(carIcon.sprite, cc);
            }
        }

        /// <summary>
        /// With exactly one selected car that has a proxy, the car becomes the slot's selection. If
        /// that car is locked and has an unlock requirement, every purchase button gets the
        /// requirement and the list's discount text; otherwise the buttons are hidden. Any other
        /// count, or a missing proxy, clears the spawn location, disables Next and hides the
        /// buttons. With no slot, only the buttons are hidden.
        /// </summary>
        private void OnSelectedCountChangeEventHandler(int _count)
        {
            if (m_theSlot != null)
            {
                if (_count == 1)
                {
                    CarInfoProxy selectedProxy = CarList.GetSelectedProxy;
                    if (selectedProxy != null)
                    {
                        CarType t = selectedProxy.Item.CarType;
                        m_theSlot.SelectCarByType(t);
                        LoadCarData();
                        VALVAREXTweaksData tweakData = (VALVAREXTweaksData)m_theTweaksAddon.Data;
                        PurchaseWithBlueprintButtonClassLabel.text = CarClass.GetDisplayName(TranslationMgr, tweakData.GetCarClassFromCarId(t));
                        PurchaseWithBlueprintButtonCarNameLabel.text = CarInfo.GetDisplayName(t);
                        PurchaseWithBlueprintButtonIcon.sprite = selectedProxy.Item.CarSprite;

                        // Read from the slot after SelectCarByType. Next is enabled only for an
                        // owned car, and the locked overlay is shown otherwise.
                        bool carIsOwned = m_theSlot.CurrentCarData.Owned.StoredValue;
                        NextButton.interactable = carIsOwned;
                        carLockedObject.SetActive(!carIsOwned);
                        if (!carIsOwned)
                        {
                            CarUnlockRequirement req = tweakData.GetCarUnlockRequirement(t);
                            if (req != null)
                            {
                                foreach (PurchaseCarButton pcb in PurchaseButtons)
                                {
                                    pcb.SetRequisite(t, req);
                                    pcb.Discount = selectedProxy.DiscountLabel.text;
                                }

                                // Returns early so the buttons just configured are not hidden by
                                // the calls below.
                                return;
                            }
                        }

                        HidePurchaseButtons();

                        return;
                    }
                }
                // With zero or several cars selected, the slot's spawn location is cleared so no
                // car-specific choice stays in place.
                m_theSlot.SelectedSpawnLocation = null;
                NextButton.interactable = false;
            }

            HidePurchaseButtons();
        }

        private void HidePurchaseButtons()
        {
            foreach (PurchaseCarButton pcb in PurchaseButtons)
            {
                pcb.gameObject.SetActive(false);
            }
        }
    }
}
