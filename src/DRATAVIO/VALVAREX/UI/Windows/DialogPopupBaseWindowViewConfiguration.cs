/*
 * Shared base for dialog popup configurations: warning-icon and red-text flags, title, subtitle,
 * message and image fields, and a close-button event. The variant classes add their own button
 * texts and click events on top of it.
 */
namespace DRATAVIO.VALVAREX.UI.Windows
{
    using GameLibrary.Core.UI.Windows.ViewController;

    using System;

    using UnityEngine.Events;

    public abstract class DialogPopupBaseWindowViewConfiguration : WindowConfiguration
    {
        #region Fields
        #region Public Variables
        public bool ShowWarningIcon = false;
        public bool IsTitleRed = false;
        public bool IsSubTitleRed = false;
        public bool IsMessageRed = false;

        public string Title = String.Empty;
        public string SubTitle = String.Empty;
        public string Message = String.Empty;
        public string RightImage = String.Empty;

        /// <summary>
        /// Readonly keeps the event object fixed so only listeners change, and the field
        /// initializer gives each instance its own event.
        /// </summary>
        public readonly ClickEvent OnCloseButtonClickEvent  = new ClickEvent();
        #endregion Public Variables
        #endregion Fields

        #region Classes
        /// <summary>
        /// A parameterless, serializable UnityEvent subclass that Unity can serialize, and that
        /// every variant uses for its button events.
        /// </summary>
        [Serializable]
        public class ClickEvent : UnityEvent
        {
        }
        #endregion Classes
    }
}
