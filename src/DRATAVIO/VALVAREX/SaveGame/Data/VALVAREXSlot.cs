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
    /// The game saved for the user: the cars and their data, the car the user plays (the last
    /// owned car selected), the zone of the last spawn location chosen and the first-time hints.
    /// The selected car may be a locked one being shown; it starts as the saved car. The spawn
    /// location chosen is not saved: choosing one saves its zone at once.
    /// </summary>
    [Serializable]
    public class VALVAREXSlot : Slot
    {
        [Serializable]
        public class CarPurchaseEvent : UnityEvent<CarType>
        {
        }

        public CarType SavedCar;
        public ZoneId CurrenZone;
        public List<CarData> Cars = new List<CarData>();
        public VALVAREXFTUEData FTUEData = new VALVAREXFTUEData();

        [JsonIgnore]
        public CarPurchaseEvent OnCarPurchaseEvent = new CarPurchaseEvent();

        private CarType? m_selectedCar;
        private SpawnLocation m_selectedSpawnLocation;

        //-----------------------------------------------------------------------------

        [JsonIgnore]
        public SpawnLocation SelectedSpawnLocation
        {
            get { return m_selectedSpawnLocation; }
            set
            {
                m_selectedSpawnLocation = value;
                if (value != null)
                {
                    CurrenZone = value.ZoneId;
                    GameApp.Instance.RequestSaveGame();
                }
            }
        }

        [JsonIgnore]
        public CarType SelectedCarType { get { return m_selectedCar ?? SavedCar; } }

        [JsonIgnore]
        public CarData CurrentCarData { get { return GetCarData(SelectedCarType); } }

        [JsonIgnore]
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
        /// Selects any car, so a locked one can be shown; an owned car becomes the saved car, saved
        /// at once, and a locked one is refused as such: the result tells which.
        /// </summary>
        public bool SelectCarByType( CarType _car )
        {
            m_selectedCar = _car;
            if (!CurrentCarData.Owned.StoredValue)
            {
                return false;
            }
            SavedCar = _car;
            GameApp.Instance.RequestSaveGame();
            return true;
        }
    }
}
