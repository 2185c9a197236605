/*
 * Carries the data for the upgrade-confirm popup. The caller fills the hidden fields at runtime
 * before opening it; M210_GarageWindowViewController reads them when it configures and when a
 * purchase is clicked. After each purchase click, the popup invokes OnUpgradePurchasedEvent so the
 * caller can refresh.
 */
using System;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUpgrade;
using DRATAVIO.VALVAREX.SaveGame.Data;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Core.UI.Windows.ViewController;
using UnityEngine;
using UnityEngine.Events;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/UI/Window Configuration/M210_Garage - Upgrade Confirm")]
    public class M210_GarageWindowConfiguration : WindowConfiguration
    {
        [System.Serializable]
        public class UpgradePurchasedEvent : UnityEvent
        {

        }

        // Data
        [HideInInspector]
        public VALVAREXTweaksData TweaksData;
        [HideInInspector]
        public VALVAREXSlot TheSlot;
        [HideInInspector]
        public VALVAREXWallet TheWallet;
        [HideInInspector]
        public CarData CurrentCarData;
        [HideInInspector]
        public UpgradeType UpgradeType;
        [HideInInspector]
        public UpgradeLevel UpgradeData;

        /// <summary>
        /// Invoked after every purchase click, whether or not the upgrade was actually consumed.
        /// </summary>
        public UpgradePurchasedEvent OnUpgradePurchasedEvent = new UpgradePurchasedEvent();
    }
}
