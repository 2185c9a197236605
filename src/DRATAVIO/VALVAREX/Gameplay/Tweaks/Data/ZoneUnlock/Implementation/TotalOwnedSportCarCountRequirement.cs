using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.ZoneUnlock.Implementation
{
    /// <summary>
    /// Met once the user owns Count cars of the sport class.
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/Tweaks/Zone Unlock/Total Owned Sport Cars")]
    public class TotalOwnedSportCarCountRequirement : TotalOwnedCarCountRequirement
    {
        public override CarClassType? CarClass { get { return CarClassType.SPORT; } }
    }
}
