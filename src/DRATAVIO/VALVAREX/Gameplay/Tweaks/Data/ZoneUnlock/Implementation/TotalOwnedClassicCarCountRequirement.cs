using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.ZoneUnlock.Implementation
{
    /// <summary>
    /// Met once the user owns Count cars of the classic class.
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/Tweaks/Zone Unlock/Total Owned Classic Cars")]
    public class TotalOwnedClassicCarCountRequirement : TotalOwnedCarCountRequirement
    {
        public override CarClassType? CarClass { get { return CarClassType.CLASSIC; } }
    }
}
