using System;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.SaveGame.Data;
using DRATAVIO.VALVAREX.UI.Windows.Components.C02_Garage;
using GameLibrary.Core.App;
using UnityEngine.Events;

namespace DRATAVIO.VALVAREX.UI.Windows.Components
{
    /// <summary>
    /// The garage's car list as the newer garage uses it: it tells which car is selected, and can
    /// go back to the slot's saved car.
    /// </summary>
    public class CarInfoProxyList : CarInfoList
    {
        [Serializable]
        public class CarChangeEvent : UnityEvent<CarType>
        {
        }

        public CarChangeEvent OnCarChangeEvent = new CarChangeEvent();

        public void ResetSelection()
        {
            SelectCar(GameApp.Instance.UserMgr.GetCurrentUser.GetCurrentSlot<VALVAREXSlot>().SavedCar);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            OnSelectedCountChangeEvent.AddListener(OnSelectionChangeEventHandler);
        }

        protected override void UnRegisterEvents()
        {
            OnSelectedCountChangeEvent.RemoveListener(OnSelectionChangeEventHandler);
            base.UnRegisterEvents();
        }

        private void OnSelectionChangeEventHandler( int _count )
        {
            if (_count > 0)
            {
                OnCarChangeEvent.Invoke(GetSelectedProxy.Item.CarType);
            }
        }
    }
}
