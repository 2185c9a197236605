/*
 * Configuration asset for the in-game zone-locked popup. It names the spawn location and offers an
 * event that ClosePopup raises.
 */
using DRATAVIO.VALVAREX.Core.App;
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using GameLibrary.Core.UI.Windows.ViewController;
using UnityEngine;
using UnityEngine.Events;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/UI/Window Configuration/Zone Locked Popup")]
    public class B38_InGameZoneLockedWindowConfiguration : WindowConfiguration
    {
        [System.Serializable]
        public class ClosePoupEvent : UnityEvent
        {

        }

        public SpawnLocation Location;

        /// <summary>
        /// Hidden in the inspector, so listeners are added from code. ClosePopup invokes them.
        /// </summary>
        [HideInInspector]
        public ClosePoupEvent OnClosePoupEvent = new ClosePoupEvent();

        public void ClosePopup()
        {
            OnClosePoupEvent.Invoke();
        }
    }
}
