/*
 * Turns clicks on the Apply and Cancel buttons into two UnityEvents that other code subscribes to,
 * so callers react to the popup without touching its buttons. Handlers are attached in OnEnable
 * and detached in OnDisable, so clicks are forwarded only while the popup is enabled, and each
 * enable adds them exactly once.
 */
using System;
using GameLibrary.Core.UI.Localization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    public class ApplyChangesPopup : LocalizableMonoBehaviour
    {
        [Serializable]
        public class ClickEvent : UnityEvent
        {

        }

        [Header("Localization")]
        public TMPro.TMP_Text TitleLabel;
        public TMPro.TMP_Text MsgLabel;
        public TMPro.TMP_Text ApplyLabel;
        public TMPro.TMP_Text ApplyButtonLabel;
        public TMPro.TMP_Text CancelButtonLabel;

        [Header("Buttons")]
        public Button ApplyButton;
        public Button CancelButton;

        [Header("Events")]
        public ClickEvent OnApplyClickEvent = new ClickEvent();
        public ClickEvent OnCancelClickEvent = new ClickEvent();

        /// <summary>
        /// Write-only: the price string replaces the apply button's label text, so whatever that
        /// label showed before is lost.
        /// </summary>
        public string PaintPrice { set { ApplyButtonLabel.text = value; } }

        protected override bool AutoTranslateOnEnable { get { return true; } }

        protected override void DoTranslateImpl()
        {
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            
            ApplyButton.onClick.AddListener(OnApplyClickEventHandler);
            CancelButton.onClick.AddListener(OnCancelClickEventHandler);
        }

        protected override void OnDisable()
        {
            ApplyButton.onClick.RemoveListener(OnApplyClickEventHandler);
            CancelButton.onClick.RemoveListener(OnCancelClickEventHandler);

            // The listeners are removed before base.OnDisable runs, which reverses the order used
            // in OnEnable.
            base.OnDisable();
        }

        private void OnApplyClickEventHandler()
        {
            OnApplyClickEvent.Invoke();
        }

        private void OnCancelClickEventHandler()
        {
            OnCancelClickEvent.Invoke();
        }

    }
}
