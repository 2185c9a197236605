/*
 * Zone unlock requirement met when the current slot marks Car as owned; its display string is the
 * car's display name.
 */
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.ZoneUnlock.Implementation
{
    /// <summary>
    /// Met once the user owns the car; shown as the car's name.
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/Tweaks/Zone Unlock/Own Specific Car")]
    public class OwnSpecificCarRequirement : Requirement
    {
        public CarType Car;

        //-----------------------------------------------------------------------------

        public override bool IsFullilled()
        {
            // Reads the slot that is current at call time, so switching user or slot changes the
            // result.
            return Slot.GetCarData(Car).Owned.StoredValue;
        }

        public override string GetDisplayString()
        {
            return CarInfo.GetDisplayName(Car);
        }
    }
}
