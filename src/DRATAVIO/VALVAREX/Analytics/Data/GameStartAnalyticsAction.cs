/*
 * Builds the "game_start" analytics event for the zone a drive starts in, sending the zone both by
 * number and by name.
 */
using System;
using System.Collections.Generic;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;

namespace DRATAVIO.VALVAREX.Analytics.Data
{
    /// <summary>
    /// Analytics event for a drive started in a zone.
    /// </summary>
    public class GameStartAnalyticsAction : VALVAREXAnalyticsAction
    {
        private readonly ZoneId m_zoneId;

        public GameStartAnalyticsAction( ZoneId _zoneId )
        {
            m_zoneId = _zoneId;
        }

        protected override string EventName
        {
            get { return "game_start"; }
        }

        protected override Dictionary<string, object> ComputeParams()
        {
            Dictionary<string, object> _params = new Dictionary<string, object>(2);
            // The zone goes as its number in text and as its enum name: HARBOUR gives "1" and
            // "HARBOUR".
            _params.Add("zone_id", ((int)m_zoneId).ToString());
            _params.Add("zone_name", Enum.GetName(typeof(ZoneId), m_zoneId));
            return _params;
        }
    }
}
