using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Common
{
    /// <summary>
    /// The spawn locations of the action level, in the order the zone selection shows them.
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/Gameplay/Available Spawn Locations")]
    public class AvailableSpawnLocations : ScriptableObject
    {
        public SpawnLocation[] Locations;
    }
}
