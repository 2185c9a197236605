using UnityEngine;

namespace GameLibrary.Core.Addons
{
    /// <summary>
    /// Configuration asset of an addon: its settings and the events the windows listen to.
    /// </summary>
    public class AddonConfig : ScriptableObject
    {
    }
}
