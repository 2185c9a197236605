/*
 * Builds the "convert_hard_to_soft" analytics event for a soft currency pack bought with hard
 * currency, passing both values through as the caller gave them; the base class's Send delivers
 * it.
 */
using System.Collections.Generic;

namespace DRATAVIO.VALVAREX.Analytics.Data
{
    /// <summary>
    /// Analytics event for a soft currency pack bought with hard currency.
    /// </summary>
    public class ConvertHard2SoftAnalyticsAction : VALVAREXAnalyticsAction
    {
        private readonly string m_productName;
        /// <summary>
        /// Kept as text, so the amount reaches the addons formatted by the caller rather than as a
        /// number.
        /// </summary>
        private readonly string m_hardCurrencyAmount;

        public ConvertHard2SoftAnalyticsAction(string _productName, string _hardCurrencyAmount)
        {
            m_productName = _productName;
            m_hardCurrencyAmount = _hardCurrencyAmount;
        }

        protected override string EventName
        {
            get { return "convert_hard_to_soft"; }
        }

        protected override Dictionary<string, object> ComputeParams()
        {
            Dictionary<string, object> _params = new Dictionary<string, object>(2);
            _params.Add("pack", m_productName);
            _params.Add("hard_currency", m_hardCurrencyAmount);
            return _params;
        }
    }
}
