using System;
using GameLibrary.Core.Addons;
using UnityEngine;

namespace GameLibrary.Core.UI.Addons.Config
{
    /// <summary>
    /// UI settings kept with the app data: the language the player chose.
    /// </summary>
    [Serializable]
    public class UIAddonData : AddonData
    {
        public SystemLanguage Locale = SystemLanguage.English;
    }
}
