/*
 * Shows the result screen after a car purchase or selection: the car's name and class icon, a
 * garage camera mode and a delayed return button. OnInitialize reads the tweaks data and the
 * current save slot. OnPreShow finds the camera manager and shows the purchase message. OnShow
 * reads the M250 configuration, passes the selected car or colour on to the exit window's
 * configuration, and picks the camera and button timing. OnHide leaves the orbit camera and drops
 * the manager, so OnPreShow must run before each OnShow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Core.UI.Windows;
using GameLibrary.Core.App;
using GameLibrary.Core.Addons.Interfaces;
using UnityEngine.UI;
using TMPro;
using DRATAVIO.VALVAREX;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Core.SaveGame.Data;
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using GameLibrary.Core.Utils;
using DRATAVIO.VALVAREX.SaveGame.Data;
using GameLibrary.Core.UI.Input.Model.Navigation;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using GameLibrary.Gameplay.Tweaks.Addons;
using DRATAVIO.VALVAREX.GarageCameraSystem;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    public class M250_GarageWindowViewController : NavigationWindowViewController
    {
        public AvailableCarClasses CarClasses;

        public Image carIcon;
        public TMP_Text carNameLabel;

        public TMP_Text CarPurchaseMessageLabel;
        public InputWindowNavigation WindowNav;
        public Button Return2GarageButton;
        public TMP_Text Return2GarageButtonLabel;
        [Range(1.0f, 10f)]
        public float ButtonDelayInSeconds = 5.0f;

        private GarageCameraManager m_cameraManager = null;
        private VALVAREXTweaksData m_tweakData;
        
        private VALVAREXSlot m_theSlot;

        protected internal override void OnInitialize()
        {
            base.OnInitialize();
            // Tweaks data
            if (!GameApp.IsInstanceValid)
            {
                // Without an app instance both tweaks data and slot stay null.
                return;
            }
            TweaksBackendAddon tweaksAddOn = GameApp.Instance.GetAddon<IBackendAddon>(TweaksBackendAddon.ADDON_TOKEN) as TweaksBackendAddon;

            if (tweaksAddOn != null)
            {
                // The cast gives null when the addon data is of another type.
                m_tweakData = tweaksAddOn.Data as VALVAREXTweaksData;
            }
            //User data
            UserData theUser = GameApp.Instance.UserMgr.GetCurrentUser;
            m_theSlot = theUser.GetCurrentSlot<VALVAREXSlot>();
        }
        //---

        protected internal override void OnTerminate()
        {
            if (!GameApp.IsInstanceValid)
            {
                return;
            }

            m_tweakData = null;
            m_theSlot = null;
            base.OnTerminate();
        }
        //---

        protected internal override void OnTranslate()
        {
            base.OnTranslate();

            CarPurchaseMessageLabel.text = TranslationMgr.GetString("STR_PURCHASE_SUCCESS");
            Return2GarageButtonLabel.text = TranslationMgr.GetString("STR_RETURN_TO_GARAGE");
        }
        //---
        protected internal override void OnPreShow(bool _forward)
        {
            base.OnPreShow(_forward);
            // Looked up in the scene on every show; OnShow and OnHide both use it.
            m_cameraManager = FindObjectOfType<GarageCameraManager>();
            CarPurchaseMessageLabel.gameObject.SetActive(true);
            Return2GarageButton.gameObject.SetActive(false);
        }
        //---
        protected internal override void OnShow()
        {
            //Get configuration
            M250_GarageWindowConfiguration config = (M250_GarageWindowConfiguration)Configuration;
            if (WindowNav != null)
            {
                WindowNav.WindowId = config.WindowToExit;
                // The exit configuration may be an M200 one, which receives the selected car, or
                // an M202 one, which receives the colour. Any other type is passed on unchanged.
                M200_GarageWindowConfiguration _configNav = config.WindowToExitConfiguration as M200_GarageWindowConfiguration;
                if (_configNav != null )
                {
                    _configNav.SelectedCar = config.SelectedCar;
                }
                else
                {
                    M202_GarageWindowConfiguration _config202 = config.WindowToExitConfiguration as M202_GarageWindowConfiguration;
                    if (_config202 != null)
                    {
                        _config202.SelectedCarColor = config.SelectedCarColor;
                    }
                }
                WindowNav.WindowConfiguration = config.WindowToExitConfiguration;
            }
            // A free camera shows the return button at once with the orbit camera. Otherwise the
            // animated purchase camera plays and the button waits ButtonDelayInSeconds.
            if (config.FreeCamera)
            {
                ButtonShow();
                m_cameraManager.ChangeToOrbitCamera();
            }
            else
            {
                StartCoroutine(ButtonShowDelayCoroutine());
                m_cameraManager.ChangeToAnimatedPurchaseCamera();
            }           

            CarType _selectedCar = config != null ? config.SelectedCar : m_theSlot.CurrentCarData.CarType;
            carNameLabel.text = CarInfo.GetDisplayName(_selectedCar);
            // The icon is found in two steps: the tweaks data maps the car to its class, then
            // CarClasses maps that class to a sprite.
            carIcon.sprite = CarClasses.GetSprite4CarClassType(m_tweakData.GetCarClassFromCarId(_selectedCar)); 
        }
        //---
        protected internal override void OnHide()
        {
            m_cameraManager.ExitOrbitCamera();
            m_cameraManager = null;
            base.OnHide();
        }
        //---
        IEnumerator ButtonShowDelayCoroutine()
        {
            yield return new WaitForSecondsRealtime(ButtonDelayInSeconds);
            ButtonShow();
        }
        //---
        void ButtonShow()
        {
            // Swaps the purchase message for the return button; both paths in OnShow end here.
            CarPurchaseMessageLabel.gameObject.SetActive(false);
            Return2GarageButton.gameObject.SetActive(true);
        }
    }
}
