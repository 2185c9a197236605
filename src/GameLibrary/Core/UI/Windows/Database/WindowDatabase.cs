using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GameLibrary.Core.UI.Windows.Database
{
    /// <summary>
    /// The prefab of each window, the window opened on start and the loading window.
    /// </summary>
    [CreateAssetMenu( menuName = "Game Library/UI/Window Database" )]
    public class WindowDatabase : ScriptableObject
    {
        [Serializable]
        public class Entry
        {
            public WindowId Id;
            public GameObject Prefab;
        }

        public WindowId FirstWindow;
        public WindowId LoadingWindow;
        public List<Entry> Windows;

        //-----------------------------------------------------------------------------

        public GameObject GetPrefab( WindowId _id )
        {
            return Windows.First(e => e.Id == _id).Prefab;
        }
    }
}
