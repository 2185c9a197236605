using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using UnityEngine;

namespace GameLibrary.Core.Addons
{
    /// <summary>
    /// Addon asset listed in the app's configuration; the app initialises it on start.
    /// </summary>
    public abstract class Addon : ScriptableObject, IAddon
    {
        public AddonConfig Config;

        //-----------------------------------------------------------------------------

        public abstract string Token { get; }

        public AddonConfig AddonConfig { get { return Config; } }

        //-----------------------------------------------------------------------------

        /// <summary>
        /// Runs once every addon of the app is registered, so GetAddon finds the others.
        /// </summary>
        protected internal virtual void Initialize( GameApp _app )
        {
        }
    }
}
