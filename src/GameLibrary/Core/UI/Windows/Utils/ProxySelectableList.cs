/*
 * Base for a component that lists selectable items. On enable it makes its cache once, listens for
 * the cache's populate event and asks the cache to populate. Each populate destroys the current
 * item objects and builds one from ItemPrefab per entry, bound to this list and its data. The
 * subclass then picks the default selection, and items call back into Select, which keeps
 * m_selecteds and reports its count.
 */
using System;
using System.Collections.Generic;
using GameLibrary.Core.Addons;
using GameLibrary.Core.Addons.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace GameLibrary.Core.UI.Windows.Utils
{
    /// <summary>
    /// A list that builds one item from ItemPrefab for each entry of its cache each time the cache
    /// is populated (on enable and on Refresh), and keeps the selection, single or multiple.
    /// </summary>
    public abstract class ProxySelectableList<T> : MonoBehaviour where T : class
    {
        /// <summary>
        /// A concrete subclass, so Unity can serialize the int event and show it in the inspector.
        /// </summary>
        [Serializable]
        public class SelectedCountChangeEvent : UnityEvent<int>
        {
        }

        public GameObject ItemPrefab;

        public SelectedCountChangeEvent OnSelectedCountChangeEvent = new SelectedCountChangeEvent();

        protected List<ProxyListItem<T>> m_items = new List<ProxyListItem<T>>();
        /// <summary>
        /// Holds a subset of m_items; both lists are emptied together whenever the list is rebuilt.
        /// </summary>
        protected List<ProxyListItem<T>> m_selecteds = new List<ProxyListItem<T>>();
        protected CacheList<T> m_cache;
        protected Addon m_theAddon;

        //-----------------------------------------------------------------------------

        public abstract bool AllowMultiSelection { get; }

        /// <summary>
        /// ToArray builds a new array on each call, so callers cannot change the list's own
        /// collections.
        /// </summary>
        public ProxyListItem<T>[] GetAllItems { get { return m_items.ToArray(); } }

        public ProxyListItem<T>[] GetSelectedItems { get { return m_selecteds.ToArray(); } }

        //-----------------------------------------------------------------------------

        protected abstract CacheList<T> CreateCachedItemList( Addon _addon );

        protected abstract ProxyListItem<T> GetProxyComponent( GameObject _go );

        protected abstract void SelectDefaultItems();

        //-----------------------------------------------------------------------------

        protected virtual void OnEnable()
        {
            // The cache is made only on the first enable and kept across later disables and
            // enables.
            if (m_cache == null)
            {
                m_cache = CreateCachedItemList(m_theAddon);
            }
            // Listening starts before Refresh, so a populate raised by it reaches the handler.
            RegisterEvents();
            Refresh();
        }

        protected virtual void OnDisable()
        {
            UnRegisterEvents();
        }

        protected virtual void RegisterEvents()
        {
            m_cache.OnPopulateListEvent.AddListener(OnPopulateListEventHandler);
        }

        protected virtual void UnRegisterEvents()
        {
            m_cache.OnPopulateListEvent.RemoveListener(OnPopulateListEventHandler);
        }

        public void Refresh()
        {
            m_cache.Populate();
        }

        /// <summary>
        /// Marks the item selected; a single-selection list deselects the others first.
        /// </summary>
        internal void Select( ProxyListItem<T> _item )
        {
            // With A selected, selecting B sends A OnSelect(false), empties the list and leaves
            // only B; selecting A again skips A and keeps it.
            if (!AllowMultiSelection)
            {
                foreach (ProxyListItem<T> selected in m_selecteds)
                {
                    if (selected != _item)
                    {
                        selected.OnSelect(false);
                    }
                }
                m_selecteds.Clear();
            }
            if (!m_selecteds.Contains(_item))
            {
                m_selecteds.Add(_item);
            }
            _item.OnSelect(true);
            // Raised on every call, even when the count did not change.
            OnSelectedCountChangeEvent.Invoke(m_selecteds.Count);
        }

        //-----------------------------------------------------------------------------

        private void OnPopulateListEventHandler( CacheList<T>.OnPopulateListEventData _data )
        {
            foreach (ProxyListItem<T> item in m_items)
            {
                Destroy(item.gameObject);
            }
            m_items.Clear();
            // Selection is dropped without OnSelect(false) or a count event, since the old items
            // are being destroyed.
            m_selecteds.Clear();

            foreach (T data in _data.Items)
            {
                ProxyListItem<T> item = GetProxyComponent(Instantiate(ItemPrefab, transform));
                m_items.Add(item);
                // Binding the owner lets the item's Select route back to this list.
                item.SetData(this, data);
            }
            SelectDefaultItems();
        }
    }
}
