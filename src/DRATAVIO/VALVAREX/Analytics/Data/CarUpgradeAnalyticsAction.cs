/*
 * Builds the "car_upgraded" analytics event for one stat upgrade of a car. The base class's Send
 * calls ComputeParams and passes the name and the five parameters to each analytics addon. The
 * car's rank is read when ComputeParams runs during Send.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUpgrade;
using DRATAVIO.VALVAREX.SaveGame.Data;

namespace DRATAVIO.VALVAREX.Analytics.Data
{
    /// <summary>
    /// Analytics event for a stat upgrade of a car: the stat, its new level and what it cost.
    /// </summary>
    public class CarUpgradeAnalyticsAction : VALVAREXAnalyticsAction
    {
        private readonly CarData m_car;
        private readonly UpgradeType m_stat;
        private readonly int m_level;
        private readonly UpgradeLevel m_upgrade;

        public CarUpgradeAnalyticsAction(CarData _car, UpgradeType _stat, int _level, UpgradeLevel _upgrade)
        {
            m_car = _car;
            m_stat = _stat;
            m_level = _level;
            m_upgrade = _upgrade;
        }

        protected override string EventName
        {
            get { return "car_upgraded"; }
        }

        protected override Dictionary<string, object> ComputeParams()
        {
            Dictionary<string, object> _params = new Dictionary<string, object>(5);

            _params.Add("car_id", ((int)m_car.CarType).ToString());
            // Sent as the stat's name, e.g. BRAKE gives "BRAKE". A value with no named member
            // gives null.
            _params.Add("stat", Enum.GetName(typeof(UpgradeType), m_stat));
            _params.Add("level", m_level);
            _params.Add("rank", m_car.CurrentRank);
            // The cost is one string of type:quantity pairs joined by commas, or an empty string
            // when the level has no requirements.
            _params.Add("cost", string.Join(",", m_upgrade.Requirements.Select(r => r.RequirementType + ":" + r.Quantity)));

            return _params;
        }
    }
}
