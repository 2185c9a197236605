namespace GameLibrary.Core.UI.Windows.Utils
{
    /// <summary>
    /// An item of a selectable list: bound to its list and its data, it tells the list when it is
    /// selected and the list tells it back with OnSelect.
    /// </summary>
    public abstract class ProxyListItem<T> : ProxyItem<T> where T : class
    {
        protected ProxySelectableList<T> m_owner;

        //-----------------------------------------------------------------------------

        public bool IsSelected { get; private set; }

        //-----------------------------------------------------------------------------

        public void SetData( ProxySelectableList<T> _owner, T _item )
        {
            m_owner = _owner;
            SetData(_item);
        }

        public void Select()
        {
            m_owner.Select(this);
        }

        public virtual void OnSelect( bool _select )
        {
            IsSelected = _select;
        }

        protected abstract bool WillBeFiltered( string _text );
    }
}
