using System;
using System.Collections.Generic;
using System.Linq;
using GameLibrary.Core.Addons;

namespace GameLibrary.Core.SaveGame.Data
{
    /// <summary>
    /// Everything saved of a user: the game slots, the wallet and the addons' data.
    /// </summary>
    [Serializable]
    public class UserData
    {
        public List<Slot> Slots = new List<Slot>();
        public UserWallet Wallet = new UserWallet();
        public Dictionary<string, AddonData> AddonDatas = new Dictionary<string, AddonData>();

        //-----------------------------------------------------------------------------

        /// <summary>
        /// The slot being played, or null when the user has none of that type.
        /// </summary>
        public T GetCurrentSlot<T>() where T : Slot
        {
            return Slots.OfType<T>().FirstOrDefault();
        }

        public AddonData GetAddonData( string _token )
        {
            AddonData data;
            AddonDatas.TryGetValue(_token, out data);
            return data;
        }
    }
}
