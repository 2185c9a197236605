using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Common
{
    /// <summary>
    /// A place of the action level where the car starts.
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/Gameplay/Spawn Location")]
    public class SpawnLocation : ScriptableObject
    {
    }
}
