/*
 * Reward made of other rewards, given all together.
 */
using System;
using System.Collections.Generic;
using GameLibrary.Core.SaveGame.Data;

namespace GameLibrary.Gameplay.Rewards.Addons.Data.Implementation
{
    /// <summary>
    /// A box of rewards, each given when the box is.
    /// </summary>
    [Serializable]
    public class RewardItemMisteryBox : RewardItem
    {
        public List<RewardItem> Rewards = new List<RewardItem>();

        //-----------------------------------------------------------------------------

        public override void GiveTo( UserWallet _wallet, bool _doubleQuantity )
        {
            // Each inner reward gets the same doubling flag, so nested boxes double their contents
            // too; an empty box gives nothing.
            foreach (RewardItem reward in Rewards)
            {
                reward.GiveTo(_wallet, _doubleQuantity);
            }
        }
    }
}
