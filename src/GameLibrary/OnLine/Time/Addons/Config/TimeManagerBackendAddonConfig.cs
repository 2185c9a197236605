using GameLibrary.Core.Addons;
using UnityEngine;
using UnityEngine.Events;

namespace GameLibrary.OnLine.Time.Addons.Config
{
    /// <summary>
    /// Events of the time addon: raised when the internet becomes reachable or unreachable.
    /// </summary>
    [CreateAssetMenu( menuName = "Game Library/OnLine/Time Manager Addon Config" )]
    public class TimeManagerBackendAddonConfig : AddonConfig
    {
        public UnityEvent OnReachableOnlineTimeEvent = new UnityEvent();
        public UnityEvent OnNoReachableOnlineTimeEvent = new UnityEvent();
    }
}
