/*
 * Drives the popup that confirms one car upgrade, working from an M210_GarageWindowConfiguration.
 * On configure it sorts the upgrade's requirements. Required brake, control and power levels
 * become prerequisite items and decide whether the prerequisite or the requisite group is shown.
 * Currency requirements set the purchase price label, and every other requirement becomes a
 * requisite item. Items created this way are tracked in m_runtimeObjs and destroyed on hide. A
 * purchase click consumes the upgrade, raises the car's rank and matching level, saves, sends
 * analytics, then fires the configuration's event and goes back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using GameLibrary.Core.App;
using GameLibrary.Core.Exceptions;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Core.UI.Localization;
using GameLibrary.Core.UI.Components;
using GameLibrary.Core.Utils;
using Analytics = GameLibrary.Core.Analytics;
using GameLibrary.Gameplay.Tweaks.Addons;
using GameLibrary.Gameplay.Revenue.Stores;
using GameLibrary.Core.SaveGame.Data;
using GameLibrary.Core.UI.Input.Action;
using DRATAVIO.VALVAREX.Analytics.Data;
using DRATAVIO.VALVAREX.State;
using DRATAVIO.VALVAREX.Abstract;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Common.Interop;
using DRATAVIO.VALVAREX.Gameplay.Common.Abstract;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUpgrade;
using DRATAVIO.VALVAREX.Gameplay.Revenue.Stores;
using DRATAVIO.VALVAREX.SaveGame.Data;
using DRATAVIO.VALVAREX.UI.Windows.Components;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    public class M210_GarageWindowViewController : PopupWindowViewController
    {
        [Header("Common")]
        public TMPro.TMP_Text WindowTitleLabel;

        [Header("PreRequisites")]
        public GameObject GroupPreRequisitesGo;
        public TMPro.TMP_Text PreRequisitesSubTitleLabel;
        public GameObject PreRequisitesItemPrefab;
        public GameObject PreRequisitesParentGo;
        public TMPro.TMP_Text PreRequisitesOkButtonLabel;

        [Header("Requisites")]
        public GameObject GroupRequisitesGo;
        public TMPro.TMP_Text RequisitesSubTitleLabel;
        public TMPro.TMP_Text LevelLabel;
        public TMPro.TMP_Text LevelValue;
        public GameObject RequisitesItemPrefab;
        public GameObject RequisitesParentGo;
        public GameObject RequisitesOkButton;
        public TMPro.TMP_Text RequisitesOkButtonLabel;
        public GameObject RequisitesPurchaseButton;
        public TMPro.TMP_Text RequisitesPurchaseButtonLabel;

        // Runtime data
        System.Collections.Generic.List<GameObject> m_runtimeObjs;

        public void OnUpgradePurchasedClickEvent()
        {
            // Requires an M210_GarageWindowConfiguration; the method dereferences the result
            // without a null check.
            M210_GarageWindowConfiguration config = Configuration as M210_GarageWindowConfiguration;

            UpgradeLevel carUpgrade = config.UpgradeData;
            // When Consume returns false, the rank, level, save and analytics are all skipped, but
            // the event and the back action below still run.
            if (carUpgrade.Consume(config.TheWallet, config.CurrentCarData))
            {
                config.CurrentCarData.CurrentRank += carUpgrade.RankIncrement;

                // For an upgrade type outside the three cases, level stays 0, so both the label
                // and the analytics receive 0.
                int level = 0;
                switch (config.UpgradeType)
                {
                    case UpgradeType.POWER:
                        // The pre-increment writes the new value back to StoredValue and returns
                        // it; for example, a stored level of 2 becomes 3 and level is 3.
                        level = ++config.CurrentCarData.SpeedUpdadeLevel.StoredValue;
                        break;
                    case UpgradeType.BRAKE:
                        level = ++config.CurrentCarData.BrakeUpgradeLevel.StoredValue;
                        break;
                    case UpgradeType.HANDLING:
                        level = ++config.CurrentCarData.HandlingUpgradeLevel.StoredValue;
                        break;
                }

                // Refresh grid
                LevelValue.text = level.ToString();

                Singleton<GameApp>.Instance.RequestSaveGame();

                //  Analytics
                new CarUpgradeAnalyticsAction(config.CurrentCarData, config.UpgradeType, level, carUpgrade).Send();
            }

            config.OnUpgradePurchasedEvent.Invoke();

            InputBack.Action();
        }

        protected internal override void OnInitialize()
        {
            // Created before base.OnInitialize so the list already exists when the window is
            // configured.
            m_runtimeObjs = new System.Collections.Generic.List<GameObject>();
            base.OnInitialize();
        }

        protected internal override void OnTerminate()
        {
            base.OnTerminate();

            m_runtimeObjs = null;
        }

        protected internal override void OnTranslate()
        {
            base.OnTranslate();

            WindowTitleLabel.text = TranslationMgr.GetString("STR_UPGRADE_BUTTON");
            // Both OK buttons share the same locked-upgrade text.
            PreRequisitesOkButtonLabel.text = RequisitesOkButtonLabel.text = TranslationMgr.GetString("STR_UPGRADE_LOCKED");
            PreRequisitesSubTitleLabel.text = TranslationMgr.GetString("STR_MISSING_REQUISITES");
            RequisitesSubTitleLabel.text = TranslationMgr.GetString("STR_REQUISITES");
            LevelLabel.text = TranslationMgr.GetString("STR_TO_LEVEL");
        }

        protected internal override void DynamicConfigure()
        {
            base.DynamicConfigure();

            M210_GarageWindowConfiguration config = Configuration as M210_GarageWindowConfiguration;

            // Starts true, and any unmet required level sets it to false; an upgrade with no level
            // requirements shows the requisite group.
            bool carEnough = true;
            foreach (Gameplay.Tweaks.Data.CarUpgrade.Requirement requirement in config.UpgradeData.Requirements)
            {
                if (requirement.RequirementType == CarUpgradeParameterType.NEEDED_BRAKE_LEVEL_AT ||
                    requirement.RequirementType == CarUpgradeParameterType.NEEDED_CONTROL_LEVEL_AT ||
                    requirement.RequirementType == CarUpgradeParameterType.NEEDED_POWER_LEVEL_AT)
                {
                    if (!requirement.IsFullFilled(config.TheWallet, config.CurrentCarData, false))
                    {
                        carEnough = false;
                    }

                    // An item is created for every required level, met or not, so the prerequisite
                    // list shows them all.
                    GameObject newGGo = Instantiate(PreRequisitesItemPrefab);
                    newGGo.transform.SetParent(PreRequisitesParentGo.transform, false);

                    UpgradePreRequisiteItem preRequiItem = newGGo.GetComponent<UpgradePreRequisiteItem>();
                    preRequiItem.SetRequirement(requirement, config.TheWallet, config.CurrentCarData);

                    m_runtimeObjs.Add(newGGo);
                }
                else if (requirement.RequirementType == CarUpgradeParameterType.SOFT_CURRENCY ||
                    requirement.RequirementType == CarUpgradeParameterType.HARD_CURRENCY)
                {
                    // "N0" formats with group separators and no decimals according to the current
                    // culture, for example 12500 as "12,500" under en-US. If several currency
                    // requirements are present, the last one sets the label.
                    RequisitesPurchaseButtonLabel.text = requirement.Quantity.ToString("N0");
                }
                else
                {
                    // Every requirement type that is neither a level nor a currency ends up here.
                    GameObject newGGo = Instantiate(RequisitesItemPrefab);
                    newGGo.transform.SetParent(RequisitesParentGo.transform, false);

                    UpgradeRequisiteItem requisItem = newGGo.GetComponent<UpgradeRequisiteItem>();
                    requisItem.SetRequirement(requirement, config.CurrentCarData.CarType, config.TheWallet);

                    m_runtimeObjs.Add(newGGo);
                }
            }

            // Set upgrade level
            switch (config.UpgradeType)
            {
                case UpgradeType.POWER:
                    // The stored level plus 2 is shown; for example, a stored level of 1 displays
                    // "3".
                    LevelValue.text = (config.CurrentCarData.SpeedUpdadeLevel.StoredValue + 2).ToString();
                    break;
                case UpgradeType.BRAKE:
                    LevelValue.text = (config.CurrentCarData.BrakeUpgradeLevel.StoredValue + 2).ToString();
                    break;
                case UpgradeType.HANDLING:
                    LevelValue.text = (config.CurrentCarData.HandlingUpgradeLevel.StoredValue + 2).ToString();
                    break;
            }

            // The two groups never show together; unmet level requirements replace the whole
            // requisite view.
            GroupPreRequisitesGo.SetActive(!carEnough);
            GroupRequisitesGo.SetActive(carEnough);

            // Display purchase button when the player fulfils all conditions
            bool playerEnough = config.UpgradeData.IsFullFilled(config.TheWallet, config.CurrentCarData, false);

            // Unlike carEnough, this check covers the whole upgrade, currency included, so meeting
            // the levels without enough currency still shows the locked OK button.
            RequisitesOkButton.SetActive(!playerEnough);
            RequisitesPurchaseButton.SetActive(playerEnough);
        }

        protected internal override void OnHide()
        {
            base.OnHide();

            // Every item made in DynamicConfigure is destroyed, so the next configure starts with
            // empty lists.
            foreach (GameObject go in m_runtimeObjs)
            {
                Destroy(go);
            }
            m_runtimeObjs.Clear();
        }
    }
}
