/*
 * Drives a dialog popup whose layout is picked by the runtime type of its configuration. A base
 * configuration supplies the title, subtitle, message, warning flag and red-text flags, and one of
 * three variant configurations supplies one or two button labels and their callbacks.
 * DynamicConfigure decides which label copy (normal or red) and which button group is visible.
 * DoTranslateImpl fills the texts through the translation manager, and the click handlers forward
 * presses to callbacks stored in the configuration. Each method returns early while no
 * configuration is set.
 */
using UnityEngine;
using UnityEngine.UI;
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.Core.UI.Windows.Mediator;
using TMPro;

namespace DRATAVIO.VALVAREX.UI.Windows
{
	public class DialogPopupWindowViewController : PopupWindowViewController
	{
		/// <summary>
		/// Shown only when the configuration's ShowWarningIcon is true.
		/// </summary>
		public Image  WarningTitleIcon;
        /// <summary>
        /// Title, subtitle and message each have a normal and a red copy that receive the same
        /// text; DynamicConfigure activates exactly one copy of each pair from the IsTitleRed,
        /// IsSubTitleRed and IsMessageRed flags.
        /// </summary>
        public TMP_Text  TitleLabel;
        public TMP_Text  TitleRedLabel;
        public TMP_Text  SubTitleLabel;
        public TMP_Text  SubTitleRedLabel;
        public TMP_Text  MessageLabel;
        public TMP_Text  MessageRedLabel;
        /// <summary>
        /// Despite its name this is a text component, filled from the configuration's RightImage
        /// key and never hidden or shown here.
        /// </summary>
        public TMP_Text  RightImage;
 
        /// <summary>
        /// Only one of the three option groups is active at a time, selected in DynamicConfigure by
        /// the configuration's variant type.
        /// </summary>
        [Header("Variant 1 - 1 Orange Button")]
        public GameObject Option1GO;
        public TMP_Text  Option1OrangeButtonLabel;

        [Header("Variant 2 - 2 Normal/Orange Buttons")]
        public GameObject Option2GO;
        public TMP_Text  Option2NormalButtonLabel;
        public TMP_Text  Option2OrangeButtonLabel;

        [Header("Variant 3 - 2 Normal/Normal Buttons")]
        public GameObject Option3GO;
        public TMP_Text  Option3LeftButtonLabel;
        public TMP_Text  Option3RightButtonLabel;

        #region Override methods

        /// <summary>
        /// Writes both the normal and the red copy of every label, so flipping a red flag only
        /// changes visibility and needs no new lookup. The configuration must be a
        /// DialogPopupBaseWindowViewConfiguration, or the cast below throws.
        /// </summary>
        protected override void DoTranslateImpl()
        {
			base.DoTranslateImpl();
            
            if(Configuration == null)
                return;

			var conf = (DialogPopupBaseWindowViewConfiguration)Configuration;

			TitleLabel.text = GetString(conf.Title);
            TitleRedLabel.text = GetString(conf.Title);
            SubTitleLabel.text = GetString(conf.SubTitle);
            SubTitleRedLabel.text = GetString(conf.SubTitle);
            MessageLabel.text = GetString(conf.Message);
            MessageRedLabel.text = GetString(conf.Message);
			RightImage.text = GetString (conf.RightImage);

			// A configuration that is none of the three variants leaves every button label
			// untouched.
			if (conf is DialogPopupVariant1WindowViewConfiguration)
            {
                Option1OrangeButtonLabel.text = GetString(((DialogPopupVariant1WindowViewConfiguration)conf).ButtonText);
            }
			else if (conf is DialogPopupVariant2WindowViewConfiguration) 
            {
				var conf2 = (DialogPopupVariant2WindowViewConfiguration)conf;

                Option2NormalButtonLabel.text = GetString(conf2.NormalButtonText);
                Option2OrangeButtonLabel.text = GetString(conf2.OrangeButtonText);
			}
			else if (conf is DialogPopupVariant3WindowViewConfiguration) 
            {
				var conf3 = (DialogPopupVariant3WindowViewConfiguration)conf;

                Option3LeftButtonLabel.text = GetString(conf3.NormalLeftButtonText);
                Option3RightButtonLabel.text = GetString(conf3.NormalRightButtonText);
			}
        }

        
        protected internal override void DynamicConfigure()
        {
            base.DynamicConfigure();

            if(Configuration == null)
                return;

            var conf = (DialogPopupBaseWindowViewConfiguration)Configuration;

            WarningTitleIcon.gameObject.SetActive(conf.ShowWarningIcon);
            TitleLabel.gameObject.SetActive(!conf.IsTitleRed);
            TitleRedLabel.gameObject.SetActive(conf.IsTitleRed);
            SubTitleLabel.gameObject.SetActive(!conf.IsSubTitleRed);
            SubTitleRedLabel.gameObject.SetActive(conf.IsSubTitleRed);
            MessageLabel.gameObject.SetActive(!conf.IsMessageRed);
            MessageRedLabel.gameObject.SetActive(conf.IsMessageRed);

            // If no variant matches, the three option groups keep whatever active state they
            // already had.
            if (conf is DialogPopupVariant1WindowViewConfiguration)
            {
                Option1GO.SetActive(true);
                Option2GO.SetActive(false);
                Option3GO.SetActive(false);
            }
            else if (conf is DialogPopupVariant2WindowViewConfiguration)
            {
				Option1GO.SetActive(false);
				Option2GO.SetActive(true);
				Option3GO.SetActive(false);
            }
            else if (conf is DialogPopupVariant3WindowViewConfiguration)
            {
				Option1GO.SetActive(false);
				Option2GO.SetActive(false);
				Option3GO.SetActive(true);
            }
        }

        #endregion
        #region UI events

        /// <summary>
        /// Casts only to the base configuration, so this handler works with any variant.
        /// </summary>
        public void CloseButtonClickEventHandler()
        {
            if(Configuration == null)
                return;

			var conf = (DialogPopupBaseWindowViewConfiguration)Configuration;

            // Invoke event in configuration
			var callback = conf.OnCloseButtonClickEvent;
            if (callback != null)
                callback.Invoke();
        }

        public void Option1ButtonClickEventHandler()
        {
            if(Configuration == null)
                return;

            // This handler and the ones below cast to a specific variant, so each must be wired
            // only to a button in its own group; with another variant's configuration the cast
            // throws InvalidCastException.
            var conf = (DialogPopupVariant1WindowViewConfiguration)Configuration;

			// Invoke event in configuration
			var callback = conf.OnButtonClickEvent;
            if (callback != null)
                callback.Invoke();
        }

        /// <summary>
        /// Both Variant 2 handlers read separate callbacks from the same configuration, so the
        /// normal and orange buttons can do different things.
        /// </summary>
        public void Option2NormalButtonClickEventHandler()
        {
            if(Configuration == null)
                return;

			var conf = (DialogPopupVariant2WindowViewConfiguration)Configuration;

			// Invoke event in configuration
			var callback = conf.OnNormalButtonClickEvent;
            if (callback != null)
                callback.Invoke();
        }

        public void Option2OrangeButtonClickEventHandler()
        {
            if(Configuration == null)
                return;

			var conf = (DialogPopupVariant2WindowViewConfiguration)Configuration;

			// Invoke event in configuration
			var callback = conf.OnOrangeButtonClickEvent;
            if (callback != null)
                callback.Invoke();
        }

        /// <summary>
        /// Left and right map to the NormalLeftButtonText and NormalRightButtonText labels set in
        /// DoTranslateImpl.
        /// </summary>
        public void Option3LeftButtonClickEventHandler()
        {
            if(Configuration == null)
                return;

			var conf = (DialogPopupVariant3WindowViewConfiguration)Configuration;

			// Invoke event in configuration
			var callback = conf.OnLeftButtonClickEvent;
            if (callback != null)
                callback.Invoke();
        }

        public void Option3RightButtonClickEventHandler()
        {
            if(Configuration == null)
                return;

			var conf = (DialogPopupVariant3WindowViewConfiguration)Configuration;

			// Invoke event in configuration
			var callback = conf.OnRightButtonClickEvent;
            if (callback != null)
                callback.Invoke();
        }

        #endregion
        #region Utility methods

        /// <summary>
        /// A null or empty key is returned as it is, with no lookup. For example, an empty SubTitle
        /// key leaves both subtitle labels empty. Any other key goes through TranslationMgr.
        /// </summary>
        string GetString(string _key)
        {
            return string.IsNullOrEmpty(_key) ? _key : TranslationMgr.GetString(_key);
        }

        #endregion
	}

}
