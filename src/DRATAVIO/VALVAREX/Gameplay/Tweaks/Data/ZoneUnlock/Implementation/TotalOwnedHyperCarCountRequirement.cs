using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.ZoneUnlock.Implementation
{
    /// <summary>
    /// Met once the user owns Count cars of the hypercar class.
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/Tweaks/Zone Unlock/Total Owned Hyper Cars")]
    public class TotalOwnedHyperCarCountRequirement : TotalOwnedCarCountRequirement
    {
        public override CarClassType? CarClass { get { return CarClassType.HYPERCAR; } }
    }
}
