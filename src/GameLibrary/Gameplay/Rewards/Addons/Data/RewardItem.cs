using System;
using GameLibrary.Core.SaveGame.Data;

namespace GameLibrary.Gameplay.Rewards.Addons.Data
{
    /// <summary>
    /// A reward the user gets: the time it takes to unlock, and what it puts into the wallet.
    /// </summary>
    [Serializable]
    public abstract class RewardItem
    {
        // Tells the same reward apart once saved and loaded again as another object.
        public string Id = Guid.NewGuid().ToString("N");
        public int RequiredTime2UnlockInSeconds;

        //-----------------------------------------------------------------------------

        /// <summary>
        /// Puts the reward into the wallet, twice its quantity when doubled.
        /// </summary>
        public abstract void GiveTo( UserWallet _wallet, bool _doubleQuantity );
    }
}
