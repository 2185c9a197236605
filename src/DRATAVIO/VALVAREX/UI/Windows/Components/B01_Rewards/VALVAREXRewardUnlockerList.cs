/*
 * Builds a list of unlocker slots and hands each created slot the shared box opener and the
 * inventory banner object.
 */
using GameLibrary.Core.UI.Windows.Utils;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.UI.Windows.Components;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Windows.Components.B01_Rewards
{
    public class VALVAREXRewardUnlockerList : RewardUnlockerList
    {
        public BoxOpenerProxy RewardOpenerProxy;

        public GameObject blockInventaryBoxesBanner;
        
        /// <summary>
        /// The prefab must carry VALVAREXRewardUnlockerProxy; if GetComponent returns null, the
        /// assignments throw.
        /// </summary>
        protected override ProxyListItem<RewardUnlocker> GetProxyComponent(GameObject go)
        {
            var unlockerProxy = go.GetComponent<VALVAREXRewardUnlockerProxy>();
            unlockerProxy.RewardOpenerProxy = RewardOpenerProxy;
            unlockerProxy.blockInventaryBoxesBanner = blockInventaryBoxesBanner;
            return unlockerProxy;
        }
    }
}
