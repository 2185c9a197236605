using GameLibrary.Core.UI.Windows.Utils;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using UnityEngine;

namespace GameLibrary.Gameplay.Rewards.UI.Windows.Components
{
    /// <summary>
    /// The user's reward inventory: one RewardItemProxy per inventory slot, empty ones included.
    /// </summary>
    public class RewardItemList : RewardSlotList<RewardItem>
    {
        protected override RewardItem[] GetSlots( RewardAddonUserData _data )
        {
            return _data.RewardInventorySlots;
        }

        protected override ProxyListItem<RewardItem> GetProxyComponent( GameObject _go )
        {
            return _go.GetComponent<RewardItemProxy>();
        }
    }
}
