using System.Collections.Generic;
using GameLibrary.Gameplay.Rewards.Addons.Data.Implementation;

namespace DRATAVIO.VALVAREX.Analytics.Data
{
    /// <summary>
    /// Analytics event for the claim of a box: how many rewards it held and whether they were
    /// doubled.
    /// </summary>
    public class ItemClaimedAnalyticsAction : VALVAREXAnalyticsAction
    {
        private readonly RewardItemMisteryBox m_box;
        private readonly bool m_doubleQuantity;

        public ItemClaimedAnalyticsAction(RewardItemMisteryBox _box, bool _doubleQuantity)
        {
            m_box = _box;
            m_doubleQuantity = _doubleQuantity;
        }

        protected override string EventName
        {
            get { return "item_claimed"; }
        }

        protected override Dictionary<string, object> ComputeParams()
        {
            Dictionary<string, object> _params = new Dictionary<string, object>(2);

            _params.Add("rewards", m_box.Rewards.Count);
            _params.Add("double", m_doubleQuantity);

            return _params;
        }
    }
}
