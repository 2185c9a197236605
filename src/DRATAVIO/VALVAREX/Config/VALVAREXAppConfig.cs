using System;
using GameLibrary.Core.App;

namespace DRATAVIO.VALVAREX.Config
{
    /// <summary>
    /// The game's settings on this device: cloud saves, notifications, volumes and speed units.
    /// </summary>
    [Serializable]
    public class VALVAREXAppConfig : AppData
    {
        public enum DisplayUnits
        {
            KmH,
            MpH
        }

        public bool SaveOnCloud;
        public bool EnabledNotifications = true;
        public float FxVolume = 1f;
        public float MusicVolume = 1f;
        public float CarFxVolume = 1f;
        public DisplayUnits Units;
    }
}
