/*
 * Shows a popup with the map, icon and translated name of the zone the current save slot is in,
 * and keeps game time paused while the popup is visible. DynamicConfigure finds the spawn location
 * that matches the zone and sets the sprites. DoTranslateImpl fills the area name from that same
 * stored match, so the name appears only once a match exists. The time addon is fetched in
 * OnInitialize, used to pause in OnPreShow and to resume in OnHide, and released in OnTerminate.
 */
using GameLibrary.Core.UI.Windows.ViewController;
using GameLibrary.OnLine.Time.Addons;
using GameLibrary.Core.UI.Sound.Addons;
using GameLibrary.Core.UI.Windows.Database;
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.Audio.ManagerAudio;
using GameLibrary.Core.UI.Windows.Controller;
using GameLibrary.Core.Utils;
using GameLibrary.Core.App;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using GameLibrary.Core.Addons.Interfaces;
using DRATAVIO.VALVAREX.SaveGame.Data;
using System.Linq;
using GameLibrary.Core.SaveGame;

namespace DRATAVIO.VALVAREX.UI.Windows
{
	public class B06_ActionPhaseMapWindowViewController : PopupWindowViewController
	{
        public AvailableSpawnLocations SpawnLocations;
        public Image AreaIcon;
        public TMP_Text AreaLabel;
		public Image Map;
		public TMP_Text ContinueButtonLabel;
		
		private TimeManagerBackendAddon m_timeAddon;
		private SpawnLocation m_zoneData;
		
		//--------------------------------------------------------------------------
		
		#region AWindowViewController Implementation
		
		//--------------------------------------------------------------------------
		
		protected override void DoTranslateImpl()
		{
            base.DoTranslateImpl();

			ContinueButtonLabel.text   = TranslationMgr.GetString("STR_CONTINUE");

			// Without a stored zone match the area label keeps whatever text it already had.
			if (m_zoneData != null) {
				AreaLabel.text = TranslationMgr.GetString(m_zoneData.LocationTranslationID);
			}
		}
		
		//--------------------------------------------------------------------------
		
		protected internal override void OnInitialize()
		{
			base.OnInitialize();
			
			// When no valid app exists, m_timeAddon stays null and both pausing and resuming are
			// skipped.
			if (Singleton<GameApp>.IsInstanceValid) {
				m_timeAddon = Singleton<GameApp>.Instance.GetAddon<IBackendAddon>(TimeManagerBackendAddon.ADDON_TOKEN) as TimeManagerBackendAddon;
			}
		}
		
		//--------------------------------------------------------------------------
		
		protected internal override void OnTerminate()
		{
            m_timeAddon = null;
		    base.OnTerminate();
		}
		
		//--------------------------------------------------------------------------
		
		protected internal override void DynamicConfigure()
		{
			base.DynamicConfigure();
			
			if (Singleton<GameApp>.IsInstanceValid) {
				VALVAREXSlot theSlot = Singleton<GameApp>.Instance.UserMgr.GetCurrentUser.GetCurrentSlot<VALVAREXSlot>();
				// FirstOrDefault takes the first location whose ZoneId equals the slot's zone and
				// yields null if none does; the sprites then keep their previous values.
				m_zoneData = SpawnLocations.Locations.FirstOrDefault(_l => _l.ZoneId == theSlot.CurrenZone);
				if (m_zoneData != null) {
					AreaIcon.sprite = m_zoneData.IconSprite;
					Map.sprite = m_zoneData.MapSprite;
				}
				
			}
		}
		
		//--------------------------------------------------------------------------
		
		protected internal override void OnPreShow(bool _forward)
		{
			base.OnPreShow(_forward);
			
			// Unlike the pause window, this pauses without checking IsPaused, and OnHide likewise
			// resumes whenever the addon exists.
			if (m_timeAddon != null) {
				m_timeAddon.PauseGame();
			}
		}
		
		//--------------------------------------------------------------------------
		
		protected internal override void OnHide()
		{
			if (m_timeAddon != null) {
				m_timeAddon.ResumeGame(false);
			}
			
			base.OnHide();
		}
		
		//--------------------------------------------------------------------------
		
		#endregion
	}
}
