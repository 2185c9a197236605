using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.ZoneUnlock.Implementation
{
    /// <summary>
    /// Met once the user owns Count cars of the off-road class.
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/Tweaks/Zone Unlock/Total Owned OffRoad Cars")]
    public class TotalOwnedOffRoadCarCountRequirement : TotalOwnedCarCountRequirement
    {
        public override CarClassType? CarClass { get { return CarClassType.OFFROAD; } }
    }
}
