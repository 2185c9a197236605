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
    /// The user's unlocker slots: one RewardUnlockerProxy per unlocker slot, empty ones included.
    /// </summary>
    public class RewardUnlockerList : ProxySelectableList<RewardUnlocker>
    {
        private sealed class CachedRewardUnlockerList : CacheList<RewardUnlocker>
        {
            public CachedRewardUnlockerList( Addon _owner ) : base(_owner)
            {
            }

            protected override bool DataIsLocal { get { return true; } }

            protected override void PopulateListImpl( Action<RewardUnlocker[]> _callback )
            {
                _callback(Data.RewardUnlockerSlots);
            }

            protected override bool IsDuplicatedImpl( RewardUnlocker _newItem, RewardUnlocker _oldItem )
            {
                return _newItem != null && _newItem == _oldItem;
            }

            // Empties the slot holding the unlocker.
            protected override void RemoveImpl( RewardUnlocker _oldItem, Action<bool> _callback )
            {
                int slot = Array.IndexOf(Data.RewardUnlockerSlots, _oldItem);
                if (slot >= 0)
                {
                    Data.RewardUnlockerSlots[slot] = null;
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

        protected override CacheList<RewardUnlocker> CreateCachedItemList( Addon _addon )
        {
            return new CachedRewardUnlockerList(m_theAddon);
        }

        protected override ProxyListItem<RewardUnlocker> GetProxyComponent( GameObject _go )
        {
            return _go.GetComponent<RewardUnlockerProxy>();
        }

        // Nothing is selected at first.
        protected override void SelectDefaultItems()
        {
        }
    }
}
