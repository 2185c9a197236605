using System.Collections.Generic;
using DRATAVIO.VALVAREX.Gameplay.Tweaks;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Gameplay.Tweaks.Addons;
using GameLibrary.OnLine.Analytics.Addons.Interfaces;

namespace DRATAVIO.VALVAREX.Analytics.Data
{
    /// <summary>
    /// An analytics event of the game: Send hands its name and parameters to every analytics
    /// addon of the app.
    /// </summary>
    public abstract class VALVAREXAnalyticsAction
    {
        protected abstract string EventName { get; }

        protected abstract Dictionary<string, object> ComputeParams();

        public void Send()
        {
            Dictionary<string, object> parameters = ComputeParams();
            foreach (IAnalyticsAddon addon in GameApp.Instance.GetAddons<IAnalyticsAddon>())
            {
                addon.SendEvent(EventName, parameters);
            }
        }

        protected static VALVAREXTweaksData GetVALVAREXTweaksData()
        {
            return (VALVAREXTweaksData)GameApp.Instance.GetAddon<TweaksBackendAddon>(TweaksBackendAddon.ADDON_TOKEN).Data;
        }
    }
}
