/*
 * Runs the window shown after a car purchase: a success message is shown first and is then swapped
 * for a return-to-garage button, either at once or after a real-time delay. OnInitialize caches
 * the tweak data and the current save slot, and DoTranslateImpl uses them for the car name and
 * class icon; OnTerminate clears them. OnPreShow looks up the garage camera manager and resets the
 * label and button, so it must run before OnShow. OnShow picks the camera mode and button timing
 * from the window configuration, and OnHide drops the camera reference.
 */
namespace DRATAVIO.VALVAREX.UI.Windows
{
    using GameLibrary.Core.App;
    using GameLibrary.Core.Utils;
    using GameLibrary.Core.UI.Windows.Ids.Event;
    using GameLibrary.Core.UI.Windows.ViewController;
    using GameLibrary.Core.UI.Windows.Views;
    using GameLibrary.Core.UI.Input.Model.Navigation;

    using DRATAVIO.VALVAREX.GarageCameraSystem;
    using DRATAVIO.VALVAREX.UI.Tools.Routines;
    using DRATAVIO.VALVAREX.Gameplay.Common;
    using DRATAVIO.VALVAREX.Gameplay.Tweaks;
    using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
    using DRATAVIO.VALVAREX.SaveGame.Data;

    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    using System.Collections;
    using GameLibrary.Gameplay.Tweaks.Addons;
    using GameLibrary.Core.Addons.Interfaces;
    using GameLibrary.Core.SaveGame.Data;
    using GameLibrary.Core.Analytics;
    using System.Collections.Generic;

    public class C04_CarPurchaseConfirmationWindowViewController : NavigationWindowViewController
    {
        /// <summary>
        /// Maps the class of the bought car to the icon sprite set in DoTranslateImpl.
        /// </summary>
        public AvailableCarClasses CarClasses;
        public Image carIcon;
        public TMP_Text carNameLabel;

        /// <summary>
        /// Used only on the OnShow path with no configuration, where the button appears after this
        /// many real-time seconds.
        /// </summary>
        [Range(1f, 10f)]
        public float ButtonDelayInSeconds = 5.0f;
        public TMP_Text CarPurchaseMessageLabel;

        /// <summary>
        /// Its target window and configuration are overwritten in OnShow from the configuration's
        /// exit fields.
        /// </summary>
        public InputWindowNavigation WindowNav;

        public Button Return2GarageButton;
        public TMP_Text Return2GarageButtonLabel;

        private GarageCameraManager m_cameraManager;
        private VALVAREXTweaksData m_tweakData;
        private VALVAREXSlot m_theSlot;
        #region NavigationWindowViewController implementation
        protected override void DoTranslateImpl()
        {
            base.DoTranslateImpl();

            CarPurchaseMessageLabel.text = TranslationMgr.GetString("STR_PURCHASE_SUCCESS");
            Return2GarageButtonLabel.text = TranslationMgr.GetString("STR_RETURN_TO_GARAGE");

            // The slot is set only by OnInitialize, so before it runs or after OnTerminate only
            // the two fixed texts are translated.
            if (m_theSlot == null)
                return;

            var carType = m_theSlot.CurrentCarData.CarType;
            this.carNameLabel.text = CarInfo.GetDisplayName(carType);
            // The car id is mapped to its class through the tweak data, and the class is then
            // mapped to a sprite through CarClasses.
            this.carIcon.sprite = CarClasses.GetSprite4CarClassType(m_tweakData.GetCarClassFromCarId(carType));
        }

        protected internal override void OnInitialize()
        {
            base.OnInitialize();

            // OnInitialize is called one time and it is delayed.
            if (!GameApp.IsInstanceValid)
                return;

            #region Tweaks

            // The as-cast gives null when the addon is missing or of another type, and then
            // m_tweakData stays unset.
            var tweaksAddon = GameApp.Instance.GetAddon<IBackendAddon>(TweaksBackendAddon.ADDON_TOKEN) as TweaksBackendAddon;
            if(tweaksAddon != null)
            {
                this.m_tweakData = (VALVAREXTweaksData)tweaksAddon.Data;
            }
            #endregion
            #region Slot
            m_theSlot = GameApp.Instance.UserMgr.GetCurrentUser.GetCurrentSlot<VALVAREXSlot>();
            #endregion
        }

        protected internal override void OnTerminate()
        {
            // OnTerminate is called one time and it is delayed.
            if (!GameApp.IsInstanceValid)
                return;

            this.m_tweakData = null;
            m_theSlot = null;

            base.OnTerminate();
        }

        protected internal override void OnPreShow(bool _forward)
        {
            base.OnPreShow(_forward);

            // The manager is looked up again on each show because OnHide clears it.
            m_cameraManager = GameObject.FindObjectOfType<GarageCameraManager>();
            // Starting state: the message is visible and the button is hidden, and ButtonShow
            // later swaps them.
            this.CarPurchaseMessageLabel.gameObject.SetActive(true);
            this.Return2GarageButton.gameObject.SetActive(false);
        }

        protected internal override void OnShow()
        {
            if(this.Configuration != null)
            {
                // This cast throws InvalidCastException if the window was opened with a
                // configuration of another type.
                var subConfig = (C04_CarPurchaseConfirmationWindowConfiguration)this.Configuration;
                // When FreeCamera is false, this branch leaves both the button and the camera
                // unchanged.
                if (subConfig.FreeCamera)
                {
                    this.ButtonShow();
                    m_cameraManager.ChangeToOrbitCamera();
                }
                if(this.WindowNav != null)
                {
                    // Leaving this window then goes to the exit window named in the configuration.
                    this.WindowNav.WindowId = subConfig.WindowToExit;
                    this.WindowNav.WindowConfiguration = subConfig.WindowToExitConfiguration;
                }
            } else
            {
                //if/when NOT using windownav as a launch technique (ie, coming from action phase)
                this.StartCoroutine(ButtonShowDelayCoroutine());
                // The coroutine runs alongside this camera change, so with the default 5 seconds
                // the button appears 5 real seconds into the animated purchase camera.
                m_cameraManager.ChangeToAnimatedPurchaseCamera();
            }
        }

        protected internal override void OnHide()
        {
            m_cameraManager = null;
            base.OnHide();
        }
        #endregion NavigationWindowViewController implementation

        #region Private Methods
        private IEnumerator ButtonShowDelayCoroutine()
        {
            // WaitForSecondsRealtime ignores Time.timeScale, so the delay still ends while the
            // game time is paused.
            yield return new WaitForSecondsRealtime(ButtonDelayInSeconds);
            this.ButtonShow();
        }

        /// <summary>
        /// Reverses the OnPreShow state, hiding the message and showing the return button.
        /// </summary>
        private void ButtonShow()
        {
            this.CarPurchaseMessageLabel.gameObject.SetActive(false);
            this.Return2GarageButton.gameObject.SetActive(true);
        }
        #endregion Private Methods
    }
}
