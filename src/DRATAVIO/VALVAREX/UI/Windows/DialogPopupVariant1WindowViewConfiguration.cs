/*
 * Single-button popup configuration: it adds one button text and one click event to the shared
 * dialog fields.
 */
namespace DRATAVIO.VALVAREX.UI.Windows
{
    using System;
    using UnityEngine;

    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/UI/Window Configuration/Variant 1 Popup")]
    public class DialogPopupVariant1WindowViewConfiguration : DialogPopupBaseWindowViewConfiguration
    {
        #region Fields
        #region Public Variables
        public string ButtonText = String.Empty;

        /// <summary>
        /// Readonly, so callers add and remove listeners but cannot swap the event object.
        /// </summary>
        public readonly ClickEvent OnButtonClickEvent = new ClickEvent();
        #endregion Public Variables
        #endregion Fields
    }
}
