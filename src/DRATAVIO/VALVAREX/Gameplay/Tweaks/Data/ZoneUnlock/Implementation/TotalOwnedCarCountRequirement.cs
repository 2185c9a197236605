using System.Linq;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using GameLibrary.Core.App;
using GameLibrary.Gameplay.Tweaks.Addons;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.ZoneUnlock.Implementation
{
    /// <summary>
    /// Met once the user owns Count cars; shown as owned/Count. The kinds for one class count only
    /// the cars of that class.
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/Tweaks/Zone Unlock/Total Owned Cars")]
    public class TotalOwnedCarCountRequirement : Requirement
    {
        public int Count;

        //-----------------------------------------------------------------------------

        /// <summary>
        /// The class of the cars counted; null counts every car.
        /// </summary>
        public virtual CarClassType? CarClass { get { return null; } }

        //-----------------------------------------------------------------------------

        public override bool IsFullilled()
        {
            return OwnedCount() >= Count;
        }

        public override string GetDisplayString()
        {
            return string.Format("{0}/{1}", OwnedCount(), Count);
        }

        //-----------------------------------------------------------------------------

        private int OwnedCount()
        {
            VALVAREXTweaksData tweaks = (VALVAREXTweaksData)GameApp.Instance.GetAddon<TweaksBackendAddon>(TweaksBackendAddon.ADDON_TOKEN).Data;
            return Slot.Cars.Count(c => c.Owned.StoredValue && (CarClass == null || tweaks.GetCarClassFromCarId(c.CarType) == CarClass));
        }
    }
}
