using System;

namespace GameLibrary.Core.Addons
{
    /// <summary>
    /// Saved data of an addon, kept by the app data or the user data under the addon's token.
    /// </summary>
    [Serializable]
    public class AddonData
    {
    }
}
