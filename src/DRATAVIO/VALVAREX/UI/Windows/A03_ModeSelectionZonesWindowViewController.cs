using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.SaveGame.Data;
using DRATAVIO.VALVAREX.UI.Windows.Components;
using GameLibrary.Core.App;
using GameLibrary.Core.Scenes.Managers;
using GameLibrary.Core.UI.Windows.Controller;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Core.UI.Windows.ViewController;
using UnityEngine;
using UnityEngine.UI;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    /// <summary>
    /// Zone selection: a button for each spawn location. A button sets its zone for the drive,
    /// then, as the splash does for the garage, the loading window loads the action level and
    /// the HUD is shown.
    /// </summary>
    public class A03_ModeSelectionZonesWindowViewController : NavigationWindowViewController
    {
        public AvailableSpawnLocations SpawnLocations;
        public ZoneLoaderButton ZoneButtonPrefab;
        public Transform ZoneButtonsParent;
        public LoadingWindowViewConfiguration LoadActionPhaseConfiguration;
        public WaitForNextLevel ActionPhaseLevelLoader;

        //-----------------------------------------------------------------------------

        protected internal override void StaticConfigure()
        {
            base.StaticConfigure();

            VALVAREXSlot slot = GameApp.Instance.UserMgr.GetCurrentUser.GetCurrentSlot<VALVAREXSlot>();
            foreach (SpawnLocation location in SpawnLocations.Locations)
            {
                ZoneLoaderButton button = Instantiate(ZoneButtonPrefab, ZoneButtonsParent);
                button.name = location.name;
                button.Zone2Load = location;
                button.TheSlot = slot;
                // Added after the button's own handler, so the zone is set before the level loads.
                button.GetComponent<Button>().onClick.AddListener(OnZoneClickEventHandler);
            }
        }

        //-----------------------------------------------------------------------------

        private void OnZoneClickEventHandler()
        {
            LoadActionPhaseConfiguration.NextLevelLoader = ActionPhaseLevelLoader;
            WindowMgr.ShowLoading(LoadActionPhaseConfiguration);
            WindowMgr.NavigateTo(WindowId.G000_HUD, null, false, NavigationActionPriority.ExecuteIfReady);
        }
    }
}
