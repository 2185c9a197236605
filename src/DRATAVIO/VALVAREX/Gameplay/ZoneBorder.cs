using System.Linq;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.SaveGame.Data;
using DRATAVIO.VALVAREX.UI.Windows;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Addons;
using GameLibrary.Core.UI.Windows.Controller;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Gameplay.Tweaks.Addons;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay
{
    /// <summary>
    /// The border of a zone in the action level. The car driving in (what its trigger does) opens
    /// the zone-locked popup while a requirement of the zone is unmet, else, for a zone of
    /// off-road cars only, the invalid-vehicle popup when the car is of another class; driving out
    /// closes them through their configurations.
    /// </summary>
    public class ZoneBorder : MonoBehaviour
    {
        public B38_InGameZoneLockedWindowConfiguration ZoneLockedConfiguration;
        public B39_InGameInvalidVehicleWindowConfiguration InvalidVehicleConfiguration;
        public bool OffRoadOnly;

        //-----------------------------------------------------------------------------

        public void OnCarEnter()
        {
            GameApp app = GameApp.Instance;
            VALVAREXTweaksData tweaks = (VALVAREXTweaksData)app.GetAddon<TweaksBackendAddon>(TweaksBackendAddon.ADDON_TOKEN).Data;
            VALVAREXSlot slot = app.UserMgr.GetCurrentUser.GetCurrentSlot<VALVAREXSlot>();
            WindowManager windowMgr = ((UIBackendAddon)app.GetAddon<IBackendAddon>(UIBackendAddon.ADDON_TOKEN)).WindowManager;

            if (!tweaks.GetZoneUnlockRequirement(ZoneLockedConfiguration.Location.ZoneId).Requirements.All(r => r.IsFullilled()))
            {
                windowMgr.NavigateTo(WindowId.B38_InGameZoneLocked, ZoneLockedConfiguration);
            }
            else if (OffRoadOnly && tweaks.GetCarClassFromCarId(slot.CurrentCarData.CarType) != CarClassType.OFFROAD)
            {
                windowMgr.NavigateTo(WindowId.B39_InGameInvalidVehicle, InvalidVehicleConfiguration);
            }
        }

        public void OnCarExit()
        {
            ZoneLockedConfiguration.ClosePopup();
            InvalidVehicleConfiguration.ClosePopup();
        }
    }
}
