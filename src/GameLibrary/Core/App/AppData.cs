using System;
using System.Collections.Generic;
using GameLibrary.Core.Addons;

namespace GameLibrary.Core.App
{
    /// <summary>
    /// Settings of the app on this device (not of the user), saved by RequestSaveAppData.
    /// </summary>
    [Serializable]
    public class AppData
    {
        public Dictionary<string, AddonData> AddonDatas = new Dictionary<string, AddonData>();

        //-----------------------------------------------------------------------------

        /// <summary>
        /// The data the addon of that token keeps here, or null when it has none yet.
        /// </summary>
        public AddonData GetAddonData( string _token )
        {
            AddonData data;
            AddonDatas.TryGetValue(_token, out data);
            return data;
        }
    }
}
