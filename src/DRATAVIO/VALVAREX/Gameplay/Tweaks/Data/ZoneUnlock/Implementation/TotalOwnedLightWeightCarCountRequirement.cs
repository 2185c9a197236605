using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.ZoneUnlock.Implementation
{
    /// <summary>
    /// Met once the user owns Count cars of the lightweight class.
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/Tweaks/Zone Unlock/Total Owned LightWeight Cars")]
    public class TotalOwnedLightWeightCarCountRequirement : TotalOwnedCarCountRequirement
    {
        public override CarClassType? CarClass { get { return CarClassType.LIGHTWEIGHT; } }
    }
}
