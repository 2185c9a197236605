using System;
using System.Collections.Generic;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;

namespace DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.ZoneUnlock
{
    /// <summary>
    /// What unlocks a zone: every one of its requirements met.
    /// </summary>
    [Serializable]
    public class ZoneUnlockRequirement
    {
        public ZoneId Zone;
        public List<Requirement> Requirements;
    }
}
