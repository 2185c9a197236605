using System;
using System.Collections.Generic;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using GameLibrary.Core.SaveGame.Data;

namespace DRATAVIO.VALVAREX.SaveGame.Data
{
    /// <summary>
    /// What the user has of one car: ownership, the level of each stat, the rank, the paint and
    /// the paints bought for it.
    /// </summary>
    [Serializable]
    public class CarData
    {
        public CarType CarType;
        public SavedValue<bool> Owned = new SavedValue<bool>();
        public SavedValue<int> SpeedUpdadeLevel = new SavedValue<int>();
        public SavedValue<int> BrakeUpgradeLevel = new SavedValue<int>();
        public SavedValue<int> HandlingUpgradeLevel = new SavedValue<int>();
        public int CurrentRank;
        public CarColorType SelectedCarColor;
        public List<CarColorType> OwnedColors = new List<CarColorType>();

        /// <summary>
        /// True while the car does not have that paint.
        /// </summary>
        public bool CanPurchaseColor( CarColorType _color )
        {
            return !OwnedColors.Contains(_color);
        }
    }
}
