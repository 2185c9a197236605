/*
 * Builds the "incentivized_video" analytics event, carrying only the placement the video was
 * offered at; the base class's Send computes the parameters and delivers them to each analytics
 * addon.
 */
using System.Collections.Generic;

namespace DRATAVIO.VALVAREX.Analytics.Data
{
    /// <summary>
    /// Analytics event for an incentivized video offered at a placement.
    /// </summary>
    public class IncentivizedVideoAnalyticsAction : VALVAREXAnalyticsAction
    {
        private readonly string m_placement;

        public IncentivizedVideoAnalyticsAction(string _placement)
        {
            m_placement = _placement;
        }

        protected override string EventName
        {
            get { return "incentivized_video"; }
        }

        protected override Dictionary<string, object> ComputeParams()
        {
            Dictionary<string, object> _params = new Dictionary<string, object>(1);
            // The placement is sent unchanged, null included.
            _params.Add("placement", m_placement);
            return _params;
        }
    }
}
