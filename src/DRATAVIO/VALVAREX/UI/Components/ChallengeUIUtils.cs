using System;
using System.Collections.Generic;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using TMPro;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Components
{
    /// <summary>
    /// How challenges show: a time as minutes, seconds and hundredths, and the quantity of a kind
    /// of reward, its container hidden when the challenge gives none.
    /// </summary>
    public static class ChallengeUIUtils
    {
        public static string GetTimeLabel( float _seconds )
        {
            return TimeSpan.FromSeconds(Math.Round(_seconds, 2)).ToString(@"mm\:ss\.ff");
        }

        public static void SetRewardQuantitySummary( Dictionary<ItemType, uint> _quantities, ItemType _type, TMP_Text _label, GameObject _container )
        {
            uint quantity;
            _container.SetActive(_quantities.TryGetValue(_type, out quantity));
            _label.text = quantity.ToString("N0");
        }
    }
}
