using DRATAVIO.VALVAREX.Analytics.Data;
using GameLibrary.Gameplay.Rewards.Addons.Data.Implementation;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Analytics
{
    /// <summary>
    /// Sends a gacha purchase event for the box in Reward when its purchase button is pressed.
    /// </summary>
    public class PurchaseGachaFireAnalytics : MonoBehaviour
    {
        public RewardItemMisteryBox Reward { get; set; }

        public void OnClick()
        {
            new PurchaseGachaAnalyticsAction(Reward).Send();
        }
    }
}
