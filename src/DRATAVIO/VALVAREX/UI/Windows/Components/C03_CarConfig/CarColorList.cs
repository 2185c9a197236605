/*
 * A single-selection list of the paint colours available for the current car, filled from
 * AvailableCarColors through a local cache. When a colour is selected, the car on the garage stand
 * is repainted and OnCarColorChangeEvent is raised with that colour's id. The stand is looked up
 * lazily when the cache populates, so selections made before that neither repaint nor raise the
 * event. The default selection is the colour saved on the current car, and ResetSelection returns
 * to it.
 */
using GameLibrary.Core.UI.Windows.Components.Localization;
using DRATAVIO.VALVAREX.SaveGame.Data;
using GameLibrary.Core.UI.Components.Utils;
using DRATAVIO.VALVAREX.Gameplay.Common;

namespace DRATAVIO.VALVAREX.UI.Windows.Components.C03_CarConfig
{
    //--------------------------------------
    // Classes
    //--------------------------------------
    ///<summary>
    /// CarColorList.
    /// </summary>
    using UnityEngine;
    using UnityEngine.UI;
    using GameLibrary.Core.App;
    using GameLibrary.Core.UI.Windows.Utils;
    using System;
    using DRATAVIO.VALVAREX.UI.Garage;
    using GameLibrary.Core.Addons;
    using System.Linq;
    using DRATAVIO.VALVAREX.Gameplay.Common.Enums;


    public class CarColorList : ProxySelectableList<CarColor>
    {
        #region Helpers
        /// <summary>
        /// A serializable subclass of the generic UnityEvent so the colour change can be wired in
        /// the inspector.
        /// </summary>
        [Serializable]
        public class CarColorChangeEvent : UnityEngine.Events.UnityEvent<CarColorType> { }
        #endregion Helpers

        #region Public Attributes
        public AvailableCarColors CarColors;
        #endregion Public Attributes

        #region Private Attributes
        private GarageStandCarSelector m_garageStand = null;
        #endregion PrivateAttributes

        #region ProxySelectableList implementation
        public override bool AllowMultiSelection { get { return false; } }



        protected override GameLibrary.Core.Addons.Utils.CacheList<CarColor> CreateCachedItemList(Addon theAddon)
        {
            return new CachedCarColorList( CarColors, m_theAddon );
        }



        /// <summary>
        /// Listeners are added after the base registration and removed before the base
        /// unregistration, keeping the pairing symmetric.
        /// </summary>
        protected override void RegisterEvents()
        {
            base.RegisterEvents();

            OnSelectedCountChangeEvent.AddListener(OnSelectedCountChangeEventHandler);
            m_cache.OnPopulateListEvent.AddListener(OnPopulateListEventHandler);
        }



        protected override void UnRegisterEvents()
        {
            OnSelectedCountChangeEvent.RemoveListener(OnSelectedCountChangeEventHandler);
            m_cache.OnPopulateListEvent.RemoveListener(OnPopulateListEventHandler);

            base.UnRegisterEvents();
        }



        protected override ProxyListItem<CarColor> GetProxyComponent(GameObject go)
        {
            return go.GetComponent<CarColorProxy>();
        }



        /// <summary>
        /// Selects the cell whose colour id matches the one saved on the current car; if no cell
        /// matches, nothing is selected.
        /// </summary>
        protected override void SelectDefaultItems()
        {
            VALVAREXSlot theSlot = GameLibrary.Core.Utils.Singleton<GameApp>.Instance.UserMgr.GetCurrentUser.GetCurrentSlot<VALVAREXSlot>();

            CarColorType carColor = theSlot.CurrentCarData.SelectedCarColor;
            ProxyListItem<CarColor> item = m_items.FirstOrDefault( (ProxyListItem<CarColor> _i) => { return _i.Item.Id == carColor; } );
            if ( item != null )
            {
                item.Select();
            }
        }
        #endregion ProxySelectableList implementation


        #region Event Handlers
        public CarColorChangeEvent OnCarColorChangeEvent = new CarColorChangeEvent();
        /// <summary>
        /// Caches the garage stand on first population so later selections can repaint it.
        /// </summary>
        protected void OnPopulateListEventHandler(GameLibrary.Core.Addons.Utils.CacheList<CarColor>.OnPopulateListEventData _data)
        {
            if ( m_garageStand == null )
            {
                m_garageStand = GameObject.FindObjectOfType<GarageStandCarSelector>();
            }
        }



        /// <summary>
        /// A count of zero does nothing. Otherwise only the first selected item is used, which fits
        /// AllowMultiSelection being false.
        /// </summary>
        private void OnSelectedCountChangeEventHandler( int _count )
        {
            if ( _count > 0 && m_garageStand != null )
            {
                CarColor color = m_selecteds[0].Item;
                m_garageStand.ChangePaint( color );
                OnCarColorChangeEvent.Invoke( color.Id );
            }
        }
        #endregion Event Handlers


        /// <summary>
        /// Null when nothing is selected or the selected item is not a CarColorProxy.
        /// </summary>
        public CarColorProxy GetSelectedProxy
        {
            get
            {
                return m_selecteds.Count > 0 ? m_selecteds[0] as CarColorProxy : null;
            }
        }



        /// <summary>
        /// Runs the handler directly after reselecting, so the stand paint and the change event
        /// follow the saved colour.
        /// </summary>
        public void ResetSelection()
        {
            SelectDefaultItems();
            OnSelectedCountChangeEventHandler(m_selecteds.Count);
        }



        #region Helpers
        /// <summary>
        /// Local cache backed by AvailableCarColors. Population returns every entry in Colors,
        /// duplicates are detected with ==, and removal always reports false.
        /// </summary>
        private sealed class CachedCarColorList : GameLibrary.Core.Addons.Utils.CacheList<CarColor>
        {
            public CachedCarColorList( AvailableCarColors _cars, Addon owner )
                : base( owner )
            {
                m_carColors = _cars;
            }


            private AvailableCarColors m_carColors = null;
            protected override bool DataIsLocal { get { return true; } }
            protected override void PopulateListImpl(Action<CarColor[]> callback)
            {
                callback( m_carColors.Colors.ToArray() );
            }

            protected override bool IsDuplicatedImpl(CarColor newItem, CarColor oldItem)
            {
                return newItem == oldItem;
            }

            protected override void RemoveImpl(CarColor oldItem, Action<bool> callback)
            {
                callback( false );
            }
        }
        #endregion Helpers
    }
}
