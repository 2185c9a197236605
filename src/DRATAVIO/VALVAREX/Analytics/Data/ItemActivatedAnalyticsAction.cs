using System.Collections.Generic;
using GameLibrary.Gameplay.Rewards.Addons.Data;

namespace DRATAVIO.VALVAREX.Analytics.Data
{
    /// <summary>
    /// Analytics event for a box from the inventory starting to unlock: the seconds its unlock
    /// takes.
    /// </summary>
    public class ItemActivatedAnalyticsAction : VALVAREXAnalyticsAction
    {
        private readonly RewardItem m_item;

        public ItemActivatedAnalyticsAction(RewardItem _item)
        {
            m_item = _item;
        }

        protected override string EventName
        {
            get { return "item_activated"; }
        }

        protected override Dictionary<string, object> ComputeParams()
        {
            Dictionary<string, object> _params = new Dictionary<string, object>(1);
            _params.Add("unlock_seconds", m_item.RequiredTime2UnlockInSeconds);
            return _params;
        }
    }
}
