using System.Collections.Generic;
using GameLibrary.Gameplay.Rewards.Addons.Data.Implementation;

namespace DRATAVIO.VALVAREX.Analytics.Data
{
    /// <summary>
    /// Analytics event for a press of a gacha box's purchase button: how many rewards the box
    /// holds.
    /// </summary>
    public class PurchaseGachaAnalyticsAction : VALVAREXAnalyticsAction
    {
        private readonly RewardItemMisteryBox m_box;

        public PurchaseGachaAnalyticsAction(RewardItemMisteryBox _box)
        {
            m_box = _box;
        }

        protected override string EventName
        {
            get { return "purchase_gacha"; }
        }

        protected override Dictionary<string, object> ComputeParams()
        {
            Dictionary<string, object> _params = new Dictionary<string, object>(1);

            _params.Add("rewards", m_box.Rewards.Count);

            return _params;
        }
    }
}
