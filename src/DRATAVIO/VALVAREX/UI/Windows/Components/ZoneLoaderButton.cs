/*
 * A button for one spawn zone. Once Zone2Load is set, translation fills in the zone's image, icon,
 * name and description. A click stores the zone as the slot's selected spawn location and sends a
 * game start analytics action with the zone's id.
 */
using UnityEngine;
using UnityEngine.UI;

using GameLibrary.Core.UI.Localization;

using TMPro;

using DRATAVIO.VALVAREX.Analytics.Data;
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Challenges;
using DRATAVIO.VALVAREX.SaveGame.Data;

namespace DRATAVIO.VALVAREX.UI.Windows.Components
{
	[RequireComponent(typeof(Button))]
	public class ZoneLoaderButton : LocalizableMonoBehaviour
	{
		[HideInInspector]
		public SpawnLocation Zone2Load;
		[HideInInspector]
		public VALVAREXSlot TheSlot;
		public Image ZoneImage;
		public Image ZoneIcon;
		public TMP_Text ZoneName;
		public TMP_Text ZoneDescription;



		protected override bool AutoTranslateOnEnable
		{
			get
			{
				return(true);
			}
		}



		protected override void DoTranslateImpl()
		{
			// Zone2Load is set from code, so translation on enable may run before it is set; the
			// visuals then stay unchanged.
			if(Zone2Load != null)
			{
				ZoneImage.sprite		= Zone2Load.LocationSprite;
				ZoneIcon.sprite			= Zone2Load.IconSprite;
				ZoneName.text			= TranslationMgr.GetString(Zone2Load.LocationTranslationID);
				ZoneDescription.text	= TranslationMgr.GetString(Zone2Load.LocationDescriptionTranslationID);
			}
		}


		public void OnClickEventHandler()
		{
			TheSlot.SelectedSpawnLocation = Zone2Load;

			new GameStartAnalyticsAction(Zone2Load.ZoneId).Send();
		}
	}
}
