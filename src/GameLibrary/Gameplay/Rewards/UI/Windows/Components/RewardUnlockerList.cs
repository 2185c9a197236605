using GameLibrary.Core.UI.Windows.Utils;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using UnityEngine;

namespace GameLibrary.Gameplay.Rewards.UI.Windows.Components
{
    /// <summary>
    /// The user's unlocker slots: one RewardUnlockerProxy per unlocker slot, empty ones included.
    /// </summary>
    public class RewardUnlockerList : RewardSlotList<RewardUnlocker>
    {
        protected override RewardUnlocker[] GetSlots( RewardAddonUserData _data )
        {
            return _data.RewardUnlockerSlots;
        }

        protected override ProxyListItem<RewardUnlocker> GetProxyComponent( GameObject _go )
        {
            return _go.GetComponent<RewardUnlockerProxy>();
        }
    }
}
