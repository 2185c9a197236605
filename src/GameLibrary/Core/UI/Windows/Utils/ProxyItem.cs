/*
 * Base for a localizable behaviour that shows one item; SetData stores it, refreshes the view
 * through SetDataImpl, then translates.
 */
using GameLibrary.Core.UI.Localization;
using UnityEngine;

namespace GameLibrary.Core.UI.Windows.Utils
{
    public abstract class ProxyItem<T> : LocalizableMonoBehaviour
    {
        public T Item { get { return m_item; } }

        protected T m_item;

        protected override bool AutoTranslateOnEnable { get { return false; } }

        protected override void OnEnable()
        {
            base.OnEnable();
            // A null item, as before the first SetData with a reference type, skips the refresh.
            if (m_item != null)
            {
                SetDataImpl();
            }
        }


        public void SetData( T _item )
        {
            m_item = _item;
            SetDataImpl();
            DoTranslateImpl();
        }

        protected abstract void SetDataImpl();

    }

}
