/*
 * Shows a time-limited starter pack offer at an entry point. On enable it fetches the current
 * user's in-app add-on data. ComputePendingTime returns the time left on the offer, and CanBeClaim
 * is true while that time is positive. LastChance works only while the user data still allows a
 * last chance: it marks the bundle window's configuration as last chance, then opens that window
 * through the attached navigation component. The bundle window's DynamicConfigure reads that flag.
 */
using DRATAVIO.VALVAREX.UI.Windows;
using GameLibrary.Core.App;
using GameLibrary.Core.SaveGame.Data;
using GameLibrary.Core.UI.Input.Model.Navigation;
using GameLibrary.Core.Utils;
using GameLibrary.Revenue.IAP.Addons;
using GameLibrary.Revenue.IAP.SaveGame.Data;
using System;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Components
{
    /// <summary>
    /// RequireComponent makes Unity add an InputWindowNavigation next to this component, so the
    /// GetComponent call in LastChance normally finds one.
    /// </summary>
    [RequireComponent(typeof(InputWindowNavigation))]
    public class EntryPointStarterPack : EntryPointOffer
    {
        /// <summary>
        /// User add-on data is looked up again on each enable. It stays null if the app, the user
        /// or the add-on data is missing.
        /// </summary>
        RevenueInAppAddonUserData m_theData;
        protected override bool CanBeClaim { get { return PendingTime.TotalSeconds > 0; } }

        /// <summary>
        /// The lookup runs before base.OnEnable. Any failure is only logged, and base.OnEnable
        /// still runs.
        /// </summary>
        protected override void OnEnable()
        {
            if(Singleton<GameApp>.IsInstanceValid)
            {
                UserData _user = Singleton<GameApp>.Instance.UserMgr.GetCurrentUser;
                if (_user != null)
                {
                    m_theData = _user.GetAddonData(RevenueInAppBackendAddon.ADDON_TOKEN) as RevenueInAppAddonUserData;
                    if (m_theData == null)
                    {
                        GameLibrary.Core.Log.DebugLog.LogError("Invalid add-on data instance!");
                    }
                }
                else
                {
                    GameLibrary.Core.Log.DebugLog.LogError("No valid user!");
                }
            }
            else
            {
                GameLibrary.Core.Log.DebugLog.LogError("GameApp is null!");
            }
            base.OnEnable();
        }

        /// <summary>
        /// The time left is the offer's end time minus the current UTC time. An offer ending 90
        /// seconds from now gives a TimeSpan of 90 seconds. Without user data the result is
        /// TimeSpan.MaxValue, which keeps CanBeClaim true.
        /// </summary>
        protected override TimeSpan ComputePendingTime()
        {
            if(m_theData != null)
                return m_theData.GetLimitedTimeOffer(Product) - DateTime.UtcNow;
            return TimeSpan.MaxValue;
        }

        /// <summary>
        /// Offers the last chance once: the configuration is marked so the bundle window starts
        /// in last-chance mode, which uses it up.
        /// </summary>
        protected override void LastChance()
        {
            if(m_theData.CanOfferLastChance(Product))
            {
                InputWindowNavigation _navigation = GetComponent<InputWindowNavigation>();
                if(_navigation != null)
                {
                    // The flag is set only when a configuration is attached. The window still
                    // opens either way.
                    if(_navigation.WindowConfiguration != null)
                    {
                        (_navigation.WindowConfiguration as B11_BundleWindowViewConfiguration).IsLastChance = true;
                    }
                    _navigation.Action();
                }
                else
                {
                    GameLibrary.Core.Log.DebugLog.LogError("Couldn't find navigation component!");
                }
            }
        }
    }
}
