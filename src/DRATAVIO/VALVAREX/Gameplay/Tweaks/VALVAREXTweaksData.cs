using System;
using System.Collections.Generic;
using System.Linq;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarPaintCustomization;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUnlock;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUpgrade;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.Gachas;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.Store;
using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.ZoneUnlock;
using GameLibrary.Gameplay.Tweaks.Addons;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Tweaks
{
    /// <summary>
    /// The game's tweaks: each car in garage order with its class, maximum rank and the levels of
    /// each stat, the prices of the cars that are sold and of the paints, the gacha boxes, and
    /// what unlocks each zone.
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/Tweaks/Data")]
    public class VALVAREXTweaksData : TweaksData
    {
        [Serializable]
        public class StatLevels
        {
            public UpgradeType Stat;
            // Levels[i] raises the stat from level i to level i + 1.
            public List<UpgradeLevel> Levels;
        }

        [Serializable]
        public class CarTweaks
        {
            public CarType Car;
            public CarClassType Class;
            public ItemType Blueprint;
            public int MaxRank;
            public List<StatLevels> Stats;
        }

        public List<CarTweaks> Cars;
        public List<CarUnlockRequirement> CarUnlocks;
        public List<CarPaint> CarPaints;
        // Ordered by UpToAmount; the last also stands for any larger shortfall.
        public List<RecommendedSoftCurrencyPack> RecommendedSoftCurrencyPacks;
        public List<RecommendedHardCurrencyPack> RecommendedHardCurrencyPacks;
        // Offered in this order, after the last the first again.
        public List<GachaBox> GachaBoxes;
        // The seconds of an unlock that one video ad skips.
        public int VideoAdsSkipSeconds;
        // The hard currency that unlocks a box at once, for each hour or part of one left.
        public uint UnlockHardCurrencyPerHour;
        public List<ZoneUnlockRequirement> ZoneUnlocks;

        //-----------------------------------------------------------------------------

        public IEnumerable<CarType> CarOrder { get { return Cars.Select(c => c.Car); } }

        //-----------------------------------------------------------------------------

        public CarClassType GetCarClassFromCarId( CarType _car )
        {
            return GetCar(_car).Class;
        }

        public ItemType GetBlueprintFromCarId( CarType _car )
        {
            return GetCar(_car).Blueprint;
        }

        /// <summary>
        /// The car whose blueprints the item is; the first car for an item that is no blueprint.
        /// </summary>
        public CarType GetCarIdFromBlueprint( ItemType _blueprint )
        {
            CarTweaks car = Cars.Find(c => c.Blueprint == _blueprint);
            return car != null ? car.Car : Cars[0].Car;
        }

        public int GetMaxCarRank( CarType _car )
        {
            return GetCar(_car).MaxRank;
        }

        public int GetMaxCarStat( CarType _car, UpgradeType _stat )
        {
            return GetLevels(_car, _stat).Count;
        }

        /// <summary>
        /// What raises the stat from _level to the next level; null at its maximum level.
        /// </summary>
        public UpgradeLevel GetUpgradeRequisitesForStatAndLevel( CarType _car, UpgradeType _stat, int _level )
        {
            List<UpgradeLevel> levels = GetLevels(_car, _stat);
            return _level < levels.Count ? levels[_level] : null;
        }

        /// <summary>
        /// The prices of the car, or null when it is not sold.
        /// </summary>
        public CarUnlockRequirement GetCarUnlockRequirement( CarType _car )
        {
            return CarUnlocks.Find(u => u.Car == _car);
        }

        public CarPaint GetCarPaintCustomization( CarColorType _color )
        {
            return CarPaints.Find(p => p.Color == _color);
        }

        public ZoneUnlockRequirement GetZoneUnlockRequirement( ZoneId _zone )
        {
            return ZoneUnlocks.Find(z => z.Zone == _zone);
        }

        /// <summary>
        /// The time a video takes off an unlock; zero when it takes off all that remains.
        /// </summary>
        public int GetVideoAdsSkipSeconds( int _remainingSeconds )
        {
            return VideoAdsSkipSeconds < _remainingSeconds ? VideoAdsSkipSeconds : 0;
        }

        public uint GetUnlockHardCurrencyPrice( int _remainingSeconds )
        {
            return (uint)Math.Ceiling(_remainingSeconds / 3600.0) * UnlockHardCurrencyPerHour;
        }

        /// <summary>
        /// The item of the upgrade points of a stat.
        /// </summary>
        public ItemType GetBlueprintFromUpgradeType( UpgradeType _stat )
        {
            switch (_stat)
            {
                case UpgradeType.POWER: return ItemType.UPGRADE_POWER;
                case UpgradeType.BRAKE: return ItemType.UPGRADE_BRAKE;
                default: return ItemType.UPGRADE_CONTROL;
            }
        }

        public RecommendedSoftCurrencyPack GetRecommendedSoftCurrencyPack( uint _requiredAmount )
        {
            return RecommendedSoftCurrencyPacks.Find(r => _requiredAmount <= r.UpToAmount) ?? RecommendedSoftCurrencyPacks.Last();
        }

        public RecommendedHardCurrencyPack GetRecommendedHardCurrencyPack( uint _requiredAmount )
        {
            return RecommendedHardCurrencyPacks.Find(r => _requiredAmount <= r.UpToAmount) ?? RecommendedHardCurrencyPacks.Last();
        }

        //-----------------------------------------------------------------------------

        private CarTweaks GetCar( CarType _car )
        {
            return Cars.Find(c => c.Car == _car);
        }

        private List<UpgradeLevel> GetLevels( CarType _car, UpgradeType _stat )
        {
            return GetCar(_car).Stats.Find(s => s.Stat == _stat).Levels;
        }
    }
}
