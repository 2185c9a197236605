using System;

namespace GameLibrary.Core.SaveGame.Data
{
    /// <summary>
    /// A value kept in a save, read and written through StoredValue.
    /// </summary>
    [Serializable]
    public class SavedValue<T>
    {
        public T StoredValue;
    }
}
