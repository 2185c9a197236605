/*
 * Holds a list of items that a subclass supplies and keeps it until the next Populate. Populate
 * hands PopulateListImpl a callback, and the subclass may call it at once or later. The callback
 * rebuilds the list without duplicates and raises OnPopulateListEvent with a snapshot of the
 * result. If the callback is never called, the previous items stay in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace GameLibrary.Core.Addons.Utils
{
    /// <summary>
    /// The items of a list, populated by the subclass and kept until populated again; each
    /// population raises OnPopulateListEvent.
    /// </summary>
    public abstract class CacheList<T>
    {
        public class OnPopulateListEventData
        {
            public T[] Items;
        }

        [Serializable]
        public class PopulateListEvent : UnityEvent<OnPopulateListEventData>
        {
        }

        public PopulateListEvent OnPopulateListEvent = new PopulateListEvent();

        protected readonly Addon m_owner;

        private List<T> m_items = new List<T>();

        //-----------------------------------------------------------------------------

        protected CacheList( Addon _owner )
        {
            m_owner = _owner;
        }

        public IEnumerable<T> GetItems { get { return m_items; } }

        //-----------------------------------------------------------------------------

        protected abstract bool DataIsLocal { get; }

        protected abstract void PopulateListImpl( Action<T[]> _callback );

        protected abstract bool IsDuplicatedImpl( T _newItem, T _oldItem );

        protected abstract void RemoveImpl( T _oldItem, Action<bool> _callback );

        //-----------------------------------------------------------------------------

        /// <summary>
        /// Replaces the items with the subclass's, dropping duplicates, and raises the event.
        /// </summary>
        public void Populate()
        {
            PopulateListImpl(_items =>
            {
                // A fresh list replaces the old one rather than merging into it, so items missing
                // from the new batch disappear. An empty batch leaves the list empty and still
                // raises the event.
                m_items = new List<T>();
                // Where runs lazily while items are added, so each incoming item is compared only
                // with those already kept and the first of any duplicates wins; for example, the
                // batch [A, B, A2], where A2 duplicates A, yields [A, B].
                foreach (T item in _items.Where(i => !m_items.Any(o => IsDuplicatedImpl(i, o))))
                {
                    m_items.Add(item);
                }
                // Listeners get an array copy, so later populations do not change what they
                // received; GetItems returns the live list instead.
                OnPopulateListEvent.Invoke(new OnPopulateListEventData { Items = m_items.ToArray() });
            });
        }
    }
}
