using GameLibrary.Core.Addons;
using GameLibrary.Core.Addons.Interfaces;

namespace GameLibrary.Revenue.Ads.IronSource.Addons
{
    /// <summary>
    /// The backend of the ads network, registered under its token.
    /// </summary>
    public abstract class IronSourceBackendAddon : Addon, IBackendAddon
    {
        public const string ADDON_TOKEN = "IronSourceBackendAddon";

        public override string Token { get { return ADDON_TOKEN; } }
    }
}
