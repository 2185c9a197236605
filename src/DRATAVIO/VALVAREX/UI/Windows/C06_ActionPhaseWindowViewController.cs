/*
 * Runs the heads-up window used while driving: it shows the speed unit, a reward box counter with
 * the inventory state, camera switching, car repair and a set of one-time first-use hints.
 * OnInitialize caches the tweaks and reward addons, the reward config, the reward user data and
 * the current save slot, and most handlers skip their work when these are null. While the window
 * is shown, it listens to the reward config's pick-up and unlock events, which refresh the counter
 * and may trigger hints; OnHide removes those listeners. OnActionPhaseSceneLoaded must be called
 * after the driving scene loads, because it finds the car controller for the dashboard and the
 * camera that ChangeCamera and RepairCar use.
 */
namespace DRATAVIO.VALVAREX.UI.Windows
{
    using GameLibrary.Core.App;
    using GameLibrary.Core.Utils;
    using GameLibrary.Core.UI.Input.Model.Navigation;
    using GameLibrary.Core.UI.Windows.ViewController;
    using GameLibrary.Core.SaveGame.Data;

    using UnityEngine;
    using TMPro;

    using DRATAVIO.VALVAREX.Gameplay;
    using DRATAVIO.VALVAREX.Config;
    using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
    using DRATAVIO.VALVAREX.Gameplay.RepositionPlayerTool;
    using DRATAVIO.VALVAREX.Gameplay.Tweaks;
    using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUnlock;
    using DRATAVIO.VALVAREX.SaveGame.Data;

    using GameLibrary.Gameplay.Rewards.Addons;
    using GameLibrary.Gameplay.Rewards.Addons.Config;
    using GameLibrary.Core.UI.Addons;
    using GameLibrary.Gameplay.Rewards.SaveGame.Data;
    using GameLibrary.Gameplay.Rewards.Data.Rewards;
    using GameLibrary.Core.Addons.Interfaces;
    using GameLibrary.Gameplay.Tweaks.Addons;
    using GameLibrary.Gameplay.Rewards.Data;
    using System.Linq;

    public class C06_ActionPhaseWindowViewController : NavigationWindowViewController
    {
        /// <summary>
        /// The badge is active, and its animator's Animate flag is set, only while at least one
        /// reward is pending.
        /// </summary>
        public GameObject RewardNotificationGO;
        public Animator RewardNotificationAnimation;
        public TMP_Text RewardNotificationCountLabel;
        public TMP_Text SpeedUnitsLabel;
        /// <summary>
        /// Its carController is assigned in OnActionPhaseSceneLoaded.
        /// </summary>
        public RCC_DashboardInputs DashboardInputs;

        [Header("Inventory")]
        public GameObject InventoryFullParent;
        public TMP_Text InventoryFullLabel;

        [Header("Box Materials")]
        public Material[] BoxMaterials;

        [Header("Foreground Disabled")]
        public InputBackEvent PauseButtonBackLogic;

        [Header("FTUE")]
        public GameObject CanPurchaseSecondCarParent;
        public TMP_Text CanPurchaseSecondCarLabel;
        /// <summary>
        /// This car's ownership and its blueprint purchase requirement decide whether the
        /// second-car hint is shown.
        /// </summary>
        public CarType FTUE_SecondCarID;

        [Space]
        public GameObject YourBoxIsHereParent;
        public TMP_Text YourBoxIsHereLabel;

        [Space]
        public GameObject YouCanOpenABoxParent;
        public TMP_Text YouCanOpenABoxLabel;

        [Space]
        public GameObject WelcomeParent;
        public TMP_Text WelcomeLabel;

        /// <summary>
        /// Stays null until OnActionPhaseSceneLoaded finds it, and while it is null ChangeCamera
        /// does nothing.
        /// </summary>
        private RCC_Camera m_RCCCamera;
        private AxesRepositionCarBehaviour m_reposition;
        /// <summary>
        /// Filled lazily by RepairCar from the camera's player car.
        /// </summary>
        private RCC_CarControllerV3 m_carController;

        private RewardBackendAddonConfig m_theRewardAddonConfig;
        private RewardAddonUserData m_theRewardUserData;

        private VALVAREXSlot m_theSlot;
        private TweaksBackendAddon m_theTweaksAddon;
        private RewardBackendAddon m_theRewardAddon;
        #region NavigationWindowViewController implementation
        protected override void DoTranslateImpl()
        {
            base.DoTranslateImpl();

            // The configured display unit picks the translation key, and any other unit value
            // shows the literal, untranslated text Unknown.
            switch (((VALVAREXAppConfig)GameApp.Instance.AppData).Units)
            {
                case VALVAREXAppConfig.DisplayUnits.KmH:
                    SpeedUnitsLabel.text = TranslationMgr.GetString("STR_KM_H");
                    break;

                case VALVAREXAppConfig.DisplayUnits.MpH:
                    SpeedUnitsLabel.text = TranslationMgr.GetString("STR_M_H");
                    break;

                default:
                    SpeedUnitsLabel.text = "Unknown";
                    break;
            }

            CanPurchaseSecondCarLabel.text = TranslationMgr.GetString("STR_FTUE_YOU_CAN_PURCHASE_SECOND_CAR");
            YourBoxIsHereLabel.text = TranslationMgr.GetString("STR_FTUE_DID_YOU_SEE_REWARDS");
            YouCanOpenABoxLabel.text = TranslationMgr.GetString("STR_FTUE_YOU_CAN_OPEN_A_BOX");
            WelcomeLabel.text = TranslationMgr.GetString("STR_FTUE_WELCOME_2_C06");

            // The inventory text depends on the pending reward count, so UpdateRewardCounter also
            // calls this on each refresh.
            this.DoTranslate_InventoryLabel();
        }

        private void DoTranslate_InventoryLabel()
        {
            // Nothing happens without reward user data. A count below AvailableQueueSlots means
            // there is room: with 4 slots, a count of 3 gives the have-inventory text and a count
            // of 4 gives the full text.
            if (m_theRewardUserData != null)
            {
                var count = m_theRewardUserData.PendingRewardCount;
                if (count < m_theRewardAddonConfig.AvailableQueueSlots)
                {
                    InventoryFullLabel.text = TranslationMgr.GetString("STR_HAVE_INVENTORY");
                }
                else
                {
                    InventoryFullLabel.text = TranslationMgr.GetString("STR_FULL_INVENTORY");
                }
            }
        }

        protected internal override void OnInitialize()
        {
            base.OnInitialize();

            // OnInitialize is called one time and it is delayed.
            if (!GameApp.IsInstanceValid)
                return;

            var mApp = GameApp.Instance;
            #region Tweaks
            // The as-cast leaves this null if the addon is missing or of another type.
            m_theTweaksAddon = mApp.GetAddon<IBackendAddon>(TweaksBackendAddon.ADDON_TOKEN) as TweaksBackendAddon;
            #endregion
            #region Reward Addon
            // Unlike the as-cast above, this direct cast throws if the addon has another type; a
            // null result just skips reading the config.
            m_theRewardAddon = (RewardBackendAddon)mApp.GetAddon<IBackendAddon>(RewardBackendAddon.ADDON_TOKEN);
            if (m_theRewardAddon != null)
            {
                m_theRewardAddonConfig = (RewardBackendAddonConfig)m_theRewardAddon.AddonConfig;
            }
            // Null when the user has no data of this type, which turns off the counter and
            // inventory updates.
            m_theRewardUserData = mApp.UserMgr.GetCurrentUser.GetAddonData(RewardBackendAddon.ADDON_TOKEN) as RewardAddonUserData;
            #endregion
            #region Slot
            m_theSlot = mApp.UserMgr.GetCurrentUser.GetCurrentSlot<VALVAREXSlot>();
            #endregion
        }

        protected internal override void OnTerminate()
        {
            // OnTerminate is called one time and it is delayed.
            if (!GameApp.IsInstanceValid)
                return;

            m_theSlot = null;
            m_theRewardUserData = null;
            m_theRewardAddon = null;
            m_theTweaksAddon = null;

            base.OnTerminate();
        }

        protected internal override void DynamicConfigure()
        {
            base.DynamicConfigure();

            // Refreshes the counter whenever the window is reconfigured, not only on reward
            // events.
            this.UpdateRewardCounter();
        }

        protected internal override void OnShow()
        {
            base.OnShow();

            // Without a reward config, pick-up and unlock events never reach this window.
            if (m_theRewardAddonConfig != null)
            {
                // UnityEvent keeps one entry per AddListener call, so each OnShow must be paired
                // with the OnHide that removes these, or the handlers would run more than once.
                m_theRewardAddonConfig.OnPickUpEvent.AddListener(OnPickUpEventHandler);
                m_theRewardAddonConfig.OnStartUnlockEvent.AddListener(OnStartUnlockEventHandler);
                m_theRewardAddonConfig.OnEndUnlockEvent.AddListener(OnEndUnlockEventHandler);
            }

            // The welcome hint is checked on each show, and the second-car hint on each return to
            // the foreground.
            FTUE_Welcome();
        }

        protected internal override void OnForeground()
        {
            base.OnForeground();

            this.PauseButtonBackLogic.enabled = true;
            FTUE_CanPurchaseCar();
            // The box toast is hidden whenever the window comes back to the front.
            YouCanOpenABoxParent.SetActive(false);
        }

        protected internal override void OnBackground()
        {
            base.OnBackground();

            this.PauseButtonBackLogic.enabled = false;
        }

        protected internal override void OnHide()
        {
            if (m_theRewardAddonConfig != null)
            {
                m_theRewardAddonConfig.OnEndUnlockEvent.RemoveListener(OnEndUnlockEventHandler);
                m_theRewardAddonConfig.OnStartUnlockEvent.RemoveListener(OnStartUnlockEventHandler);
                m_theRewardAddonConfig.OnPickUpEvent.RemoveListener(OnPickUpEventHandler);
            }

            base.OnHide();
        }

        public void OnActionPhaseSceneLoaded()
        {
            if(this.DashboardInputs != null)
            {
                // Takes the first car controller found, or null when the scene has none.
                this.DashboardInputs.carController = GameObject.FindObjectsOfType(typeof(RCC_CarControllerV3)).FirstOrDefault() as RCC_CarControllerV3;
            }

            // Stops at the first loader whose camera target is not null; with no loaders, the
            // camera cached earlier stays in place.
            var carLoaders = GameObject.FindObjectsOfType(typeof(CarLoader));
            var numCars = carLoaders.Length;
            for(int i = 0; i < numCars; i++)
            {
                CarLoader car = carLoaders[i] as CarLoader;
                if(car != null)
                {
                    m_RCCCamera = car.RCCCameraTarget;
                }

                if (m_RCCCamera != null)
                    break;
            }
        }
        #endregion NavigationWindowViewController implementation

        public void ChangeCamera()
        {
            if(m_RCCCamera != null)
            {
                // Does nothing until OnActionPhaseSceneLoaded has found a camera.
                m_RCCCamera.ChangeCamera();
            }
        }

        public void RepairCar()
        {
            // The controller is cached after the first lookup. Without a camera and with no cached
            // controller, there is no car to repair.
            if(m_RCCCamera != null && m_carController == null)
            {
                m_carController = m_RCCCamera._playerCar.GetComponent<RCC_CarControllerV3>();
            }
            if(m_carController != null)
                m_carController.repairNow = true;
        }

        #region Private Methods
        /// <summary>
        /// On a pick-up, each first-use action below that is not yet done is triggered with a
        /// callback that requests a save game.
        /// </summary>
        private void OnPickUpEventHandler()
        {
            if(m_theSlot != null)
            {
                var ftue = m_theSlot.FTUEData;

                var action = ftue.Need2Show_B01_Rewards_Panel;
                if(!action.ActionIsDone) 
                {
                    this.StartCoroutine(action.Trigger(
                        () =>
                        {
                            GameApp.Instance.RequestSaveGame();
                        }
                    ));
                }

                action = ftue.Need2Show_C03_Upgrade_Panel;
                if(!action.ActionIsDone)
                {
                    this.StartCoroutine(action.Trigger(
                        () =>
                        {
                            GameApp.Instance.RequestSaveGame();
                        }
                    ));
                }
            }

            // The counter refresh and the box arrow hint run even when there is no slot.
            this.UpdateRewardCounter();
            FTUE_YourBoxIsHere();
        }

        private void OnEndUnlockEventHandler()
        {
            FTUE_YouCanOpenABox();
        }

        private void UpdateRewardCounter()
        {
            if (m_theRewardUserData != null)
            {
                var count = m_theRewardUserData.PendingRewardCount;
                // Box opacity is 1 while a queue slot is free and 0 when the queue is full; for
                // example, with 4 slots a count of 4 gives 0.
                this.UpdateBoxMaterials((count < m_theRewardAddonConfig.AvailableQueueSlots) ? 1 : 0);

                this.RewardNotificationCountLabel.text = count.ToString();
                // The inventory panel and the notification badge both show only when the count is
                // above zero.
                this.InventoryFullParent.SetActive((count > 0));
                DoTranslate_InventoryLabel();
                this.RewardNotificationGO.SetActive((count > 0));
                if (count > 0)
                {
                    this.RewardNotificationAnimation.SetBool("Animate", true);
                }
                else
                {
                    this.RewardNotificationAnimation.SetBool("Animate", false);
                }
            }
        }
        
        private void OnStartUnlockEventHandler()
        {
            // Unlock start and pick-up share this counter refresh, while unlock end goes to the
            // open-a-box hint.
            this.UpdateRewardCounter();
        }

        private void UpdateBoxMaterials(float _value)
        {
            foreach (Material m in this.BoxMaterials)
            {
                // SetFloat changes the shared material asset, so every renderer using these
                // materials changes with it.
                m.SetFloat("_Opacity", _value);
            }
        }

        private void FTUE_Welcome()
        {
            // Unity cannot start a coroutine on an inactive object, and the hint only matters
            // while the window is visible.
            if (!this.isActiveAndEnabled) return;
            if (m_theSlot == null) return;
            var ac = m_theSlot.FTUEData.Need2Show_C06_Welcome_PopUp;
            if (!ac.ActionIsDone)
            {
                // The panel is shown first, and the callback given to Trigger hides it again.
                WelcomeParent.SetActive(true);
                this.StartCoroutine(ac.Trigger(
                    () => { WelcomeParent.SetActive(false); },
                    false
                ));
            }
        }

        private void FTUE_CanPurchaseCar()
        {
            if (!this.isActiveAndEnabled) return;
            if (m_theSlot == null) return;
            var ac = m_theSlot.FTUEData.Need2Show_C06_CanPurchaseSecondCar_Panel;
            // For an unowned car, the hint is shown only if it is still pending and the unlock
            // requirement can be met at the BLUEPRINT price; otherwise nothing is shown.
            if (!m_theSlot.GetCarData(FTUE_SecondCarID).Owned.StoredValue)
            {
                if (!ac.ActionIsDone)
                {
                    // Reads the tweak data through the addon cached in OnInitialize.
                    VALVAREXTweaksData tweakData = (VALVAREXTweaksData)m_theTweaksAddon.Data;
                    CarUnlockRequirement carUnlockRequirement = tweakData.GetCarUnlockRequirement(FTUE_SecondCarID);
                    bool requirementMet = carUnlockRequirement.CanPurchase(PriceType.BLUEPRINT);
                    if (requirementMet)
                    {
                        CanPurchaseSecondCarParent.SetActive(true);
                        this.StartCoroutine(ac.Trigger(
                            () => { CanPurchaseSecondCarParent.SetActive(false); },
                            false
                        ));
                    }
                }
            } else
            {
                //if we already own the car, yet the FTUE has not triggered this FTUE window, we can assume it's seen and used and closed
                if (!ac.ActionIsDone)
                {
                    this.StartCoroutine(ac.Discard());
                }
            }
        }

        private void FTUE_YourBoxIsHere()
        {
            if (!this.isActiveAndEnabled) return; //it only matters if the panel is shown at this moment.
            if (m_theSlot == null) return;
            // Reached from OnPickUpEventHandler after each pick-up, and shown only once it is
            // done.
            var ac = m_theSlot.FTUEData.Need2Show_C06_RewardArrow;
            if (!ac.ActionIsDone)
            {
                YourBoxIsHereParent.SetActive(true);
                this.StartCoroutine(ac.Trigger(
                    () => { YourBoxIsHereParent.SetActive(false); },
                    true
                ));
            }
        }

        private void FTUE_YouCanOpenABox()
        {
            if (!this.isActiveAndEnabled) return; //it only matters if the panel is shown at this moment.
            if (m_theSlot == null) return;
            // Reached when a reward unlock ends. OnForeground hides this toast again.
            var ac = m_theSlot.FTUEData.Need2Show_C06_CanOpenBoxToast;
            if (!ac.ActionIsDone)
            {
                YouCanOpenABoxParent.SetActive(true);
                this.StartCoroutine(ac.Trigger(
                    () => { YouCanOpenABoxParent.SetActive(false); },
                    true
                ));
            }
        }
        #endregion Private Methods
    }
}
