/*
 * Popup configuration asset whose ClosePopup invokes every listener on its close event.
 */
using System;
using GameLibrary.Core.UI.Windows.Database;
using UnityEngine;
using UnityEngine.Events;

namespace GameLibrary.Core.UI.Windows.ViewController
{
    [CreateAssetMenu( menuName = "Game Library/UI/Window Configuration/Generic Popup" )]
    public class PopupWindowConfiguration : WindowConfiguration
    {
        [Serializable]
        public class ClosePoupEvent : UnityEvent
        {
        }

        /// <summary>
        /// Created at declaration, so ClosePopup can invoke it without a null check; hidden from
        /// the Inspector.
        /// </summary>
        [HideInInspector]
        public ClosePoupEvent OnClosePoupEvent = new ClosePoupEvent();

        public void ClosePopup()
        {
            OnClosePoupEvent.Invoke();
        }
    }
}
