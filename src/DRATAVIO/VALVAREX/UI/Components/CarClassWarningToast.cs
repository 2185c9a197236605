/*
 * Fills a toast's two labels, a warning heading and a message saying an offroad car is needed,
 * with translated strings each time the component is enabled.
 */
using UnityEngine;

using GameLibrary.Core.UI.Localization;

using TMPro;

namespace DRATAVIO.VALVAREX.UI.Components
{
	public class CarClassWarningToast : LocalizableMonoBehaviour
	{
		public TMP_Text WarningLabel;
		public TMP_Text OffroadCarNeededLabel;



		protected override bool AutoTranslateOnEnable
		{
			get
			{
				return(true);
			}
		}



		protected override void DoTranslateImpl()
		{
			WarningLabel.text = TranslationMgr.GetString("STR_WARNING");
			OffroadCarNeededLabel.text = TranslationMgr.GetString("STR_OFFROAD_CAR_NEEDED");
		}
	}
}
