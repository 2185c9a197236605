/*
 * Builds the "bundle_shown" analytics event from the bundle's product name, whether it was opened
 * with a configuration, its access point and whether it was shown as a last chance.
 */
using System.Collections.Generic;

namespace DRATAVIO.VALVAREX.Analytics.Data
{
    /// <summary>
    /// Analytics event for a bundle shown: where from (when opened with a configuration) and
    /// whether as its last chance.
    /// </summary>
    public class ShowBundleAnalyticsAction : VALVAREXAnalyticsAction
    {
        private readonly string m_productName;
        private readonly bool m_configured;
        /// <summary>
        /// Sent whatever m_configured is, so readers of the event pair it with the configured flag.
        /// </summary>
        private readonly string m_accessPoint;
        private readonly bool m_lastChance;

        public ShowBundleAnalyticsAction(string _productName, bool _configured, string _accessPoint, bool _lastChance)
        {
            m_productName = _productName;
            m_configured = _configured;
            m_accessPoint = _accessPoint;
            m_lastChance = _lastChance;
        }

        protected override string EventName
        {
            get { return "bundle_shown"; }
        }

        protected override Dictionary<string, object> ComputeParams()
        {
            Dictionary<string, object> _params = new Dictionary<string, object>(4);
            _params.Add("bundle", m_productName);
            _params.Add("configured", m_configured);
            _params.Add("access_point", m_accessPoint);
            // The flags go in as boxed bool values, not text, unlike the zone and car ids of the
            // other events.
            _params.Add("last_chance", m_lastChance);
            return _params;
        }
    }
}
