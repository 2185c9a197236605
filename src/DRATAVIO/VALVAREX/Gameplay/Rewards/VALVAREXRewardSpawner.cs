/*
 * Builds gacha reward boxes from the tweaks data. SpawnNextGacha picks the box after the previous
 * one in the tweaks list, wrapping to the start, and wraps its rewards in a GachaUnlocker timed
 * from the time manager's UTC clock. SpawnBox fills a mystery box by drawing RewardCount entries
 * at random, with repeats, from the box's contents. CreateReward then turns each drawn entry into
 * a currency, upgrade-point or blueprint reward.
 */
using System;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Rewards.Implementation;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.Gachas;
using GameLibrary.Core.App;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.Addons.Data.Implementation;
using GameLibrary.Gameplay.Rewards.Addons.Utils;
using GameLibrary.Gameplay.Tweaks.Addons;
using GameLibrary.OnLine.Time.Addons;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Rewards
{
    /// <summary>
    /// Makes the game's gacha boxes from the tweaks: offered in the order of GachaBoxes, after the
    /// last the first again, each holding its count of rewards drawn at random from its contents;
    /// the boxes found while driving are filled alike.
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/Gameplay/Reward Spawner")]
    public class VALVAREXRewardSpawner : RewardSpawner
    {
        /// <summary>
        /// One generator shared by every draw, created once, so consecutive draws continue one
        /// random sequence rather than starting again from a fresh seed.
        /// </summary>
        private static readonly System.Random s_random = new System.Random();

        //-----------------------------------------------------------------------------

        public override GachaUnlocker SpawnNextGacha( GachaUnlocker _previous )
        {
            GameApp app = GameApp.Instance;
            VALVAREXTweaksData tweaks = (VALVAREXTweaksData)app.GetAddon<TweaksBackendAddon>(TweaksBackendAddon.ADDON_TOKEN).Data;
            DateTime now = app.GetAddon<TimeManagerBackendAddon>(TimeManagerBackendAddon.ADDON_TOKEN).UtcNow;

            // With no previous box the first is offered; otherwise the box after the previous
            // one's id. With 3 boxes and the previous at index 2, (2 + 1) % 3 gives 0. An id no
            // longer in the list makes FindIndex return -1, which also gives index 0.
            int index = _previous == null ? 0 : (tweaks.GachaBoxes.FindIndex(b => b.Id == _previous.UserIdData) + 1) % tweaks.GachaBoxes.Count;
            GachaBox box = tweaks.GachaBoxes[index];

            return new GachaUnlocker
            {
                Reward = SpawnBox(box.Id),
                StartTime = now,
                UserIdData = box.Id,
                RequiredHardCurrency2Unlock = box.HardCurrencyPrice,
                RequiredSoftCurrency2Unlock = box.SoftCurrencyPrice,
                ExpiryTime = now.AddSeconds(box.LifetimeInSeconds)
            };
        }

        /// <summary>
        /// A box holding the rewards of the tweaks' gacha box _boxId, drawn from its contents.
        /// </summary>
        public RewardItemMisteryBox SpawnBox( int _boxId )
        {
            VALVAREXTweaksData tweaks = (VALVAREXTweaksData)GameApp.Instance.GetAddon<TweaksBackendAddon>(TweaksBackendAddon.ADDON_TOKEN).Data;
            GachaBox box = tweaks.GachaBoxes.Find(b => b.Id == _boxId);

            RewardItemMisteryBox rewards = new RewardItemMisteryBox();
            // Each of the RewardCount draws is independent, so one content entry may appear
            // several times, and a RewardCount of 0 yields an empty box.
            for (int i = 0; i < box.RewardCount; i++)
            {
                GachaBoxReward content = box.Contents[s_random.Next(box.Contents.Count)];
                rewards.Rewards.Add(CreateReward(tweaks, content.Type, content.Quantity));
            }
            return rewards;
        }

        //-----------------------------------------------------------------------------

        private static RewardItem CreateReward( VALVAREXTweaksData _tweaks, ItemType _type, uint _quantity )
        {
            switch (_type)
            {
                case ItemType.HARD_CURRENCY: return new RewardItemCurrency { CurrencyName = "Hard", Quantity = _quantity };
                case ItemType.SOFT_CURRENCY: return new RewardItemCurrency { CurrencyName = "Soft", Quantity = _quantity };
                case ItemType.UPGRADE_BRAKE: return new RewardItemUpgradePoint { Type = UpgradeType.BRAKE, Quantity = _quantity };
                case ItemType.UPGRADE_CONTROL: return new RewardItemUpgradePoint { Type = UpgradeType.HANDLING, Quantity = _quantity };
                case ItemType.UPGRADE_POWER: return new RewardItemUpgradePoint { Type = UpgradeType.POWER, Quantity = _quantity };
                // Every other item type is treated as a car blueprint; a type that no car uses
                // maps to the first car in the tweaks.
                default: return new RewardItemCarBlueprint { Type = _tweaks.GetCarIdFromBlueprint(_type), Quantity = _quantity };
            }
        }
    }
}
