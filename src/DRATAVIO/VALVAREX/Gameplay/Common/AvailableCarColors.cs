/*
 * Asset listing the game's paints, looked up by their id.
 */
using System.Collections.Generic;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Common
{
    /// <summary>
    /// The paints of the game.
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/Gameplay/Available Car Colors")]
    public class AvailableCarColors : ScriptableObject
    {
        public List<CarColor> Colors;

        public CarColor GetCarColor4CarColor( CarColorType _color )
        {
            // Gives the first paint with that id, or null when none has it, e.g. INVALID unless it
            // is listed.
            return Colors.Find(c => c.Id == _color);
        }
    }
}
