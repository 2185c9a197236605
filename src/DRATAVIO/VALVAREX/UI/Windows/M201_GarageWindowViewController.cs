/*
 * Manages the garage upgrade screen. OnInitialize builds one UpgradeableStat from the prefab for
 * every UpgradeType except INVALID and POWER_TO_WEIGHT_RATIO, places it under UpgradesParentGo and
 * tracks it in m_runtimeObjs. OnTerminate destroys those stats and drops the list. Each configure
 * switches the garage camera to the upgrade view, and each show enables every stat component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using GameLibrary.Core.Events;
using GameLibrary.Core.App;
using GameLibrary.Core.Components;
using GameLibrary.Core.Exceptions;
using GameLibrary.Core.UI;
using GameLibrary.Core.UI.Windows;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Core.Utils;
using GameLibrary.Core.SaveGame.Data;
using GameLibrary.Gameplay.Tweaks.Addons;
using DRATAVIO.VALVAREX.Analytics.Data;
using DRATAVIO.VALVAREX.State;
using DRATAVIO.VALVAREX.Abstract;
using DRATAVIO.VALVAREX.Audio;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUpgrade;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Common.Abstract;
using DRATAVIO.VALVAREX.Gameplay.Common.Interop;
using DRATAVIO.VALVAREX.Gameplay.Revenue.Stores;
using DRATAVIO.VALVAREX.GarageCameraSystem;
using DRATAVIO.VALVAREX.SaveGame;
using DRATAVIO.VALVAREX.SaveGame.Data;
using DRATAVIO.VALVAREX.SaveGame.Provider;
using DRATAVIO.VALVAREX.UI.Windows.Components;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    public class M201_GarageWindowViewController : VALVAREXNavigationWindowViewController
    {
        [Header("Upgrades")]
        public GameObject    UpgradeableStatPrefab;
        public Transform     UpgradesParentGo;

        // Runtime data
        List<UpgradeableStat> m_runtimeObjs;

        GarageCameraManager  m_cameraManager;

        protected internal override void OnInitialize()
        {
            // The capacity of 3 matches the upgrade types left after INVALID and
            // POWER_TO_WEIGHT_RATIO are skipped.
            m_runtimeObjs = new List<UpgradeableStat>(3);

            // Enum.GetValues returns the values in ascending order of their underlying numbers, so
            // the stats are created in that order.
            foreach(UpgradeType uT in Enum.GetValues(typeof(UpgradeType)))
            {
                if (uT == UpgradeType.INVALID || uT == UpgradeType.POWER_TO_WEIGHT_RATIO)
                {
                    // Not using this upgrade
                    continue;
                }

                GameObject newGGo = Instantiate(UpgradeableStatPrefab);
                // Passing false keeps the prefab's local position and scale relative to the new
                // parent instead of its world placement.
                newGGo.transform.SetParent(UpgradesParentGo, false);

                // The prefab must carry an UpgradeableStat component; its upgrade type is assigned
                // only after Instantiate has returned.
                UpgradeableStat upgradeable = newGGo.GetComponent<UpgradeableStat>();
                upgradeable.UpgradeType = uT;

                m_runtimeObjs.Add(upgradeable);
            }

            base.OnInitialize();
        }

        protected internal override void DynamicConfigure()
        {
            base.DynamicConfigure();

            // The camera manager is found on the first configure and then reused; OnTerminate does
            // not clear it.
            if (m_cameraManager == null)
            {
                m_cameraManager = FindObjectOfType<GarageCameraManager>();
            }

            m_cameraManager.ChangeToUpgradeCamera();
        }

        protected internal override void OnTerminate()
        {
            base.OnTerminate();

            // Unity's Destroy takes effect at the end of the frame. The list is then emptied and
            // nulled, so a later OnInitialize builds a fresh set.
            foreach (UpgradeableStat upgradeable in m_runtimeObjs)
            {
                Destroy(upgradeable.gameObject);
            }

            m_runtimeObjs.Clear();
            m_runtimeObjs = null;
        }

        protected internal override void OnPreShow(bool _forward)
        {
            // Each stat is enabled before every show.
            foreach (UpgradeableStat upgradeable in m_runtimeObjs)
            {
                upgradeable.enabled = true;                
            }
        }
    }
}
