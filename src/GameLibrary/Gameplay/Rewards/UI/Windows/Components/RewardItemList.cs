using System;
using GameLibrary.Core.Addons;
using GameLibrary.Core.Addons.Utils;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Windows.Utils;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using UnityEngine;

namespace GameLibrary.Gameplay.Rewards.UI.Windows.Components
{
    /// <summary>
    /// The user's reward inventory: one RewardItemProxy per inventory slot, empty ones included.
    /// </summary>
    public class RewardItemList : ProxySelectableList<RewardItem>
    {
        private sealed class CachedRewardItemList : CacheList<RewardItem>
        {
            public CachedRewardItemList( Addon _owner ) : base(_owner)
            {
            }

            protected override bool DataIsLocal { get { return true; } }

            protected override void PopulateListImpl( Action<RewardItem[]> _callback )
            {
                _callback(Data.RewardInventorySlots);
            }

            protected override bool IsDuplicatedImpl( RewardItem _newItem, RewardItem _oldItem )
            {
                return _newItem != null && _newItem == _oldItem;
            }

            // Empties the slot holding the reward.
            protected override void RemoveImpl( RewardItem _oldItem, Action<bool> _callback )
            {
                int slot = Array.IndexOf(Data.RewardInventorySlots, _oldItem);
                if (slot >= 0)
                {
                    Data.RewardInventorySlots[slot] = null;
                }
                _callback(slot >= 0);
            }

            private static RewardAddonUserData Data
            {
                get { return (RewardAddonUserData)GameApp.Instance.UserMgr.GetCurrentUser.GetAddonData(RewardBackendAddon.ADDON_TOKEN); }
            }
        }

        //-----------------------------------------------------------------------------

        public override bool AllowMultiSelection { get { return false; } }

        //-----------------------------------------------------------------------------

        protected override CacheList<RewardItem> CreateCachedItemList( Addon _addon )
        {
            return new CachedRewardItemList(m_theAddon);
        }

        protected override ProxyListItem<RewardItem> GetProxyComponent( GameObject _go )
        {
            return _go.GetComponent<RewardItemProxy>();
        }

        // Nothing is selected at first.
        protected override void SelectDefaultItems()
        {
        }
    }
}
