/*
 * Lists one kind of the current user's reward slots through a cache that reads them from the
 * user's saved reward data. Each derived list supplies GetSlots, and the cache calls it on every
 * populate and removal rather than keeping its own copy. Removing an item empties its slot in
 * place instead of shrinking the array, so slot positions stay put. Only one item can be selected,
 * and none is selected at first.
 */
using System;
using GameLibrary.Core.Addons;
using GameLibrary.Core.Addons.Utils;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Windows.Utils;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;

namespace GameLibrary.Gameplay.Rewards.UI.Windows.Components
{
    /// <summary>
    /// A list of the user's reward slots of one kind: one item per slot, empty ones included.
    /// </summary>
    public abstract class RewardSlotList<T> : ProxySelectableList<T> where T : class
    {
        private sealed class CachedSlotList : CacheList<T>
        {
            /// <summary>
            /// Picks the slot array out of the user data; Data looks up the current user on each
            /// call.
            /// </summary>
            private readonly Func<RewardAddonUserData, T[]> m_slots;

            public CachedSlotList( Addon _owner, Func<RewardAddonUserData, T[]> _slots ) : base(_owner)
            {
                m_slots = _slots;
            }

            protected override bool DataIsLocal { get { return true; } }

            protected override void PopulateListImpl( Action<T[]> _callback )
            {
                // The array is passed as it is, with null entries for empty slots.
                _callback(m_slots(Data));
            }

            protected override bool IsDuplicatedImpl( T _newItem, T _oldItem )
            {
                // An empty slot never counts as a duplicate, so each empty slot keeps its own
                // item; a filled slot matches only the very same instance.
                return _newItem != null && _newItem == _oldItem;
            }

            // Empties the slot holding the item.
            protected override void RemoveImpl( T _oldItem, Action<bool> _callback )
            {
                T[] slots = m_slots(Data);
                int slot = Array.IndexOf(slots, _oldItem);
                if (slot >= 0)
                {
                    // This writes into the saved array itself, and no save is requested here.
                    slots[slot] = null;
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

        protected abstract T[] GetSlots( RewardAddonUserData _data );

        protected override CacheList<T> CreateCachedItemList( Addon _addon )
        {
            // GetSlots is passed as a delegate, so the cache reaches the derived list's slot array
            // on each read.
            return new CachedSlotList(m_theAddon, GetSlots);
        }

        // Nothing is selected at first.
        protected override void SelectDefaultItems()
        {
        }
    }
}
