/*
 * Window configuration asset for the invalid-vehicle popup that carries a close event; ClosePopup
 * invokes whatever listeners the view controller has registered.
 */
using System;
using GameLibrary.Core.UI.Windows.ViewController;
using UnityEngine;
using UnityEngine.Events;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/UI/Window Configuration/Invalid Vehicle Popup")]
    public class B39_InGameInvalidVehicleWindowConfiguration : WindowConfiguration
    {
        [Serializable]
        public class ClosePoupEvent : UnityEvent { }

        [HideInInspector] public ClosePoupEvent OnClosePoupEvent = new ClosePoupEvent();

        public void ClosePopup()
        {
            OnClosePoupEvent.Invoke();
        }
    }
}
