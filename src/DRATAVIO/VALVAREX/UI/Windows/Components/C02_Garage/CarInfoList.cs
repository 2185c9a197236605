/*
 * Drives the garage list of cars, one proxy per car. The cache builds its items from the tweaks
 * car order. The chosen car type is kept in m_selectedCarType: the selection-count handler updates
 * it when the user picks a car, and SelectCar, SelectNext and SelectPrevious set it directly. It
 * is applied to the proxies whenever the cache finishes populating, or at once if the list is
 * already populated. On default selection, the FTUE check runs first, then the slot's selected car
 * is highlighted.
 */
namespace DRATAVIO.VALVAREX.UI.Windows.Components.C02_Garage
{
    using DRATAVIO.VALVAREX.Gameplay.Common;
    using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
    using DRATAVIO.VALVAREX.Gameplay.Tweaks;
    using DRATAVIO.VALVAREX.Gameplay.Tweaks.Data.CarUnlock;
    using DRATAVIO.VALVAREX.SaveGame.Data;
    using GameLibrary.Core.Addons;
    using GameLibrary.Core.Addons.Interfaces;
    using GameLibrary.Core.Addons.Utils;
    using GameLibrary.Core.App;
    using GameLibrary.Core.UI.Windows.Utils;
    using GameLibrary.Core.Utils;
    using GameLibrary.Gameplay.Tweaks.Addons;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public class CarInfoList : ProxySelectableList<CarInfo>
    {
        public AvailableCars Cars;
        public AvailableCars DebugCars;

        [Header("FTUE")]
        public GameObject CanPurchaseSecondCarParent;
        /// <summary>
        /// The car whose ownership and blueprint purchasability decide whether the FTUE "can
        /// purchase second car" label shows.
        /// </summary>
        public CarType FTUE_SecondCarID;

        /// <summary>
        /// Set by the first populate event and cleared on unregister. While it is false, SelectCar
        /// only stores the type, and the stored type is applied when the next populate event
        /// arrives.
        /// </summary>
        private bool m_isPopulated;
        private CarType m_selectedCarType;
        private VALVAREXTweaksData m_theTweaksData;

        // the proxy associated with the selected car or null if there is not selected proxy
        public CarInfoProxy GetSelectedProxy
        {
            // Only index 0 is read because multi-selection is off. The cast yields null if the
            // selected proxy is not a CarInfoProxy.
            get { return m_selecteds.Count > 0 ? m_selecteds[0] as CarInfoProxy : null; }
        }

        public override bool AllowMultiSelection
        {
            get { return false; }
        }

        public void SelectNext()
        {
            // Cars are stepped in cache order, which is the tweaks CarOrder.
            CarType[] allCars = m_cache.GetItems.Select(_item => _item.CarType).ToArray();

            // With cars [A, B, C] and C selected, the index becomes 3, which equals the length, so
            // the selection wraps to A. If the selected type is missing, -1 + 1 gives 0 and the
            // first car is chosen.
            int selectedCarIndex = Array.IndexOf(allCars, m_selectedCarType) + 1;
            SelectCar(selectedCarIndex == allCars.Length ? allCars[0] : allCars[selectedCarIndex]);
        }

        public void SelectPrevious()
        {
            CarType[] allCars = m_cache.GetItems.Select(_item => _item.CarType).ToArray();

            // Stepping back from the first car gives -1 and wraps to the last. If the selected
            // type is missing, IndexOf gives -1, so the index becomes -2 and the last is chosen too.
            int selectedCarIndex = Array.IndexOf(allCars, m_selectedCarType) - 1;
            SelectCar(selectedCarIndex < 0 ? allCars[allCars.Length - 1] : allCars[selectedCarIndex]);
        }

        /// <summary>
        /// Reuses the populate handler with null data to select the proxy whose car type matches.
        /// If no proxy matches, the current selection is left unchanged.
        /// </summary>
        public void SelectCar(CarType _type)
        {
            m_selectedCarType = _type;

            if (m_isPopulated)
            {
                OnPopulateListEventHandler(null);
            }
        }

        /// <summary>
        /// The tweaks data is kept in a field because the FTUE check also reads unlock requirements
        /// from it.
        /// </summary>
        protected override CacheList<CarInfo> CreateCachedItemList(Addon theAddon)
        {
            TweaksBackendAddon tweaksAddon = GameApp.Instance.GetAddon<IBackendAddon>(TweaksBackendAddon.ADDON_TOKEN) as TweaksBackendAddon;
            m_theTweaksData = tweaksAddon.Data as VALVAREXTweaksData;

            return new CachedCarInfoList(Cars, DebugCars, m_theAddon, m_theTweaksData);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            OnSelectedCountChangeEvent.AddListener(OnSelectedCountChangeEventHandler);
            // Selection is reapplied on every cache population, so a type chosen before population
            // takes effect once the items exist.
            m_cache.OnPopulateListEvent.AddListener(OnPopulateListEventHandler);
        }

        protected override void UnRegisterEvents()
        {
            // Cleared first so that a SelectCar call after unregistration only stores the type.
            m_isPopulated = false;
            m_cache.OnPopulateListEvent.RemoveListener(OnPopulateListEventHandler);
            OnSelectedCountChangeEvent.RemoveListener(OnSelectedCountChangeEventHandler);
            base.UnRegisterEvents();
        }

        protected override ProxyListItem<CarInfo> GetProxyComponent(GameObject go)
        {
            return go.GetComponent<CarInfoProxy>();
        }

        protected override void SelectDefaultItems()
        {
            VALVAREXSlot theSlot = GameApp.Instance.UserMgr.GetCurrentUser.GetCurrentSlot<VALVAREXSlot>();
            // This FTUE step may call SelectCarByType on the slot, and it runs before the slot's
            // SelectedCarType is read below.
            FTUE_CanPurchaseCar(theSlot);
            // default selection
            CarType carId = theSlot.SelectedCarType;
            // If the slot's car is not in the list, nothing is selected by default.
            ProxyListItem<CarInfo> proxy = m_items.FirstOrDefault(_i => _i.Item.CarType == carId);

            if (proxy != null)
            {
                proxy.Select();
            }
        }

        // Event Handlers
        protected void OnPopulateListEventHandler(CacheList<CarInfo>.OnPopulateListEventData _data)
        {
            // Scans the proxies in order and selects the first whose car type matches, then stops.
            m_isPopulated = true;
            // selects car item at index
            ProxyListItem<CarInfo>[] allProxies = GetAllItems;

            for (int i = 0; i < allProxies.Length; ++i)
            {
                ProxyListItem<CarInfo> proxy = allProxies[i];

                if (proxy.Item.CarType == m_selectedCarType)
                {
                    proxy.Select();
                    return;
                }
            }
        }

        private void OnSelectedCountChangeEventHandler(int _count)
        {
            // A count of zero (deselection) keeps the last type, so next and previous still step
            // from that car.
            if (_count > 0) m_selectedCarType = m_selecteds[0].Item.CarType;
        }
        // Event Handlers END

        // utils
        private void FTUE_CanPurchaseCar(VALVAREXSlot _theSlot)
        {
            // StartCoroutine needs an active, enabled behaviour, so the check is skipped when this
            // list is inactive.
            if (!isActiveAndEnabled || _theSlot == null) return;
            VALVAREXFTUEAction action = _theSlot.FTUEData.Need2Show_B02_CanPurchaseSecondCar_ScrollArrow;

            // only triggers when player does not has purchased the second car
            if (!_theSlot.GetCarData(FTUE_SecondCarID).Owned.StoredValue)
            {
                if (!action.ActionIsDone)
                {
                    CarUnlockRequirement requirement = m_theTweaksData.GetCarUnlockRequirement(FTUE_SecondCarID);

                    // The label, slot selection and coroutine trigger happen only when the second
                    // car is not owned, the action is not done, and the car can be bought with
                    // blueprints. Otherwise the label is left in its current state.
                    if (requirement.CanPurchase(PriceType.BLUEPRINT))
                    {
                        // shows 'can purchase second car' label
                        CanPurchaseSecondCarParent.SetActive(true);
                        // select car
                        _theSlot.SelectCarByType(FTUE_SecondCarID);
                        // trigger when player presses arrow button
                        StartCoroutine(action.Trigger());
                    }
                }
            }
            else
            {
                if (!action.ActionIsDone)
                {
                    // Once the car is owned, a pending FTUE action is discarded so it does not
                    // trigger later.
                    StartCoroutine(action.Discard());
                }

                CanPurchaseSecondCarParent.SetActive(false);
            }
        }
        // utils END

        // CLASSES

        private sealed class CachedCarInfoList : CacheList<CarInfo>
        {
            private AvailableCars m_cars;
            private VALVAREXTweaksData m_theTweaksData;

            public CachedCarInfoList(AvailableCars _cars, AvailableCars _debugCars, Addon _owner, VALVAREXTweaksData _theTweaksData) : base(_owner)
            {
                m_cars = _cars;
                m_theTweaksData = _theTweaksData;
            }

            protected override bool DataIsLocal
            {
                get { return true; }
            }

            /// <summary>
            /// The list follows the tweaks CarOrder, not the order in AvailableCars. Cars missing
            /// from the order are left out, and so are order entries with no matching car.
            /// </summary>
            protected override void PopulateListImpl(Action<CarInfo[]> callback)
            {
                // Order [B, A, D] with cars [A, B, C] yields [B, A]. If an order entry repeats,
                // its car is added once per entry.
                CarType[] order = m_theTweaksData.CarOrder.ToArray();
                int numOfCarsInOrder = order.Length;
                int numOfCars = m_cars.Cars.Length;
                List<CarInfo> carInfoForCachedList = new List<CarInfo>(numOfCars);

                for (int i = 0; i < numOfCarsInOrder; ++i)
                {
                    CarInfo car = m_cars.Cars.FirstOrDefault(_c => _c.CarType == order[i]);
                    if (car != null) carInfoForCachedList.Add(car);
                }

                callback.Invoke(carInfoForCachedList.ToArray());
            }

            protected override bool IsDuplicatedImpl(CarInfo newItem, CarInfo oldItem)
            {
                // Items count as duplicates only when they are the same object reference.
                return newItem == oldItem;
            }

            protected override void RemoveImpl(CarInfo oldItem, Action<bool> callback)
            {
                // do nothing
                callback.Invoke(false);
            }
        }
    }
}
