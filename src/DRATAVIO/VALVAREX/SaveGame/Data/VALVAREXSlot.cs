using System;
using System.Collections.Generic;
using System.Linq;
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using GameLibrary.Core.App;
using GameLibrary.Core.SaveGame.Data;
using Newtonsoft.Json;
using UnityEngine.Events;

namespace DRATAVIO.VALVAREX.SaveGame.Data
{
    /// <summary>
    /// The game saved for the user: the cars and their data, the selected car, the spawn location
    /// and the first-time hints.
    /// </summary>
    [Serializable]
    public class VALVAREXSlot : Slot
    {
        [Serializable]
        public class CarPurchaseEvent : UnityEvent<CarType>
        {
        }

        public CarType SelectedCar;
        public List<CarData> Cars = new List<CarData>();
        public VALVAREXFTUEData FTUEData = new VALVAREXFTUEData();

        [JsonIgnore]
        public CarPurchaseEvent OnCarPurchaseEvent = new CarPurchaseEvent();

        //-----------------------------------------------------------------------------

        [JsonIgnore]
        public SpawnLocation SelectedSpawnLocation { get; set; }

        public CarType SelectedCarType { get { return SelectedCar; } }

        public CarData CurrentCarData { get { return GetCarData(SelectedCar); } }

        public int OwnedCarCount { get { return Cars.Count(c => c.Owned.StoredValue); } }

        //-----------------------------------------------------------------------------

        public CarData GetCarData( CarType _car )
        {
            CarData data = Cars.Find(c => c.CarType == _car);
            if (data == null)
            {
                data = new CarData { CarType = _car };
                Cars.Add(data);
            }
            return data;
        }

        /// <summary>
        /// Selects any car, so a locked one can be shown; selecting an owned car is saved at once.
        /// The result tells whether the car is owned.
        /// </summary>
        public bool SelectCarByType( CarType _car )
        {
            SelectedCar = _car;
            if (!CurrentCarData.Owned.StoredValue)
            {
                return false;
            }
            GameApp.Instance.RequestSaveGame();
            return true;
        }
    }
}
