/*
 * Popup for lacking blueprints whose title, message and go-to-gacha button text are set from fixed
 * translation keys each time the window translates.
 */
using GameLibrary.Core.UI.Windows.ViewController;
using TMPro;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Windows
{
	public class P401_ErrorWindowViewController : PopupWindowViewController
	{
		public TMP_Text TitleLabel;
		public TMP_Text MessageLabel;
		public TMP_Text Go2GatchaButtonLabel;

		protected internal override void OnTranslate()
		{
			// The base translation runs first, then these three labels are overwritten.
			base.OnTranslate();

			TitleLabel.text = TranslationMgr.GetString("STR_NOT_ENOUGH_BLUEPRINT_HEADER");
			MessageLabel.text = TranslationMgr.GetString("STR_NOT_ENOUGH_BLUEPRINT_BODY");
			Go2GatchaButtonLabel.text = TranslationMgr.GetString("STR_GOTO_GACHA_BUTTON");
		}
	}
}
