/*
 * Two-button popup configuration with a normal button and an orange button, each with its own text
 * and click event on top of the shared dialog fields.
 */
namespace DRATAVIO.VALVAREX.UI.Windows
{
    using System;
    using UnityEngine;

    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/UI/Window Configuration/Variant 2 Popup")]
    public class DialogPopupVariant2WindowViewConfiguration : DialogPopupBaseWindowViewConfiguration
    {
        #region Fields
        #region Public Variables
        public string NormalButtonText = String.Empty;
        public string OrangeButtonText = String.Empty;

        /// <summary>
        /// Both events are readonly and created per instance, so the two buttons never share
        /// listeners.
        /// </summary>
        public readonly ClickEvent OnNormalButtonClickEvent = new ClickEvent();
        public readonly ClickEvent OnOrangeButtonClickEvent = new ClickEvent();
        #endregion Public Variables
        #endregion Fields
    }
}
