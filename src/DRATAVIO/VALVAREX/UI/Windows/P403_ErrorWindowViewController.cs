/*
 * Popup for when no videos are available; its title, message and OK button text are set from fixed
 * translation keys each time the window translates.
 */
using GameLibrary.Core.UI.Windows.ViewController;
using TMPro;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Windows
{
	public class P403_ErrorWindowViewController : PopupWindowViewController
	{
		public TMP_Text TitleLabel;
		public TMP_Text MessageLabel;
		public TMP_Text OkButtonLabel;

		protected internal override void OnTranslate()
		{
			// The base translation runs first, then these three labels are overwritten.
			base.OnTranslate();

			TitleLabel.text = TranslationMgr.GetString("STR_NO_VIDEOS_HEADER");
			MessageLabel.text = TranslationMgr.GetString("STR_NO_VIDEOS_BODY");
			OkButtonLabel.text = TranslationMgr.GetString("STR_OK_BUTTON");
		}
	}
}
