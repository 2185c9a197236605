/*
 * Two-button popup configuration with left and right buttons, each with its own text and click
 * event. The quit-game dialog derives from it and wires yes to the left button and no to the right
 * button.
 */
namespace DRATAVIO.VALVAREX.UI.Windows
{
    using System;
    using UnityEngine;

    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/UI/Window Configuration/Variant 3 Popup")]
    public class DialogPopupVariant3WindowViewConfiguration : DialogPopupBaseWindowViewConfiguration
    {
        #region Fields
        #region Public Variables
        public string NormalLeftButtonText = String.Empty;
        public string NormalRightButtonText = String.Empty;

        /// <summary>
        /// Readonly and created per instance, so subclasses such as the quit dialog add listeners
        /// to their own events in their constructors.
        /// </summary>
        public readonly ClickEvent OnLeftButtonClickEvent = new ClickEvent();
        public readonly ClickEvent OnRightButtonClickEvent = new ClickEvent();
        #endregion Public Variables
        #endregion Fields
    }
}
