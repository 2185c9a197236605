using System.Collections;
using GameLibrary.Core.Addons;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.SaveGame.Data;
using GameLibrary.Core.Utils.CustomYields;
using GameLibrary.Gameplay.Rewards.Addons.Config;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using UnityEngine;

namespace GameLibrary.Gameplay.Rewards.Addons
{
    /// <summary>
    /// The rewards backend: its data is kept with the user under its token; every second it
    /// replaces the user's gacha boxes whose offer has expired and raises OnGachaExpiredEvent.
    /// </summary>
    [CreateAssetMenu( menuName = "Game Library/Gameplay/Reward Addon" )]
    public class RewardBackendAddon : Addon, IBackendAddon
    {
        public const string ADDON_TOKEN = "RewardBackendAddon";

        //-----------------------------------------------------------------------------

        public override string Token { get { return ADDON_TOKEN; } }

        //-----------------------------------------------------------------------------

        protected internal override void Initialize( GameApp _app )
        {
            base.Initialize(_app);
            _app.StartCoroutine(WatchGachaExpiry(_app));
        }

        //-----------------------------------------------------------------------------

        private IEnumerator WatchGachaExpiry( GameApp _app )
        {
            while (true)
            {
                yield return new Wait4SecondsRealtime(1f);

                UserData user = _app.UserMgr.GetCurrentUser;
                RewardAddonUserData data = user == null ? null : user.GetAddonData(ADDON_TOKEN) as RewardAddonUserData;
                if (data != null && data.RenewExpiredGachas())
                {
                    _app.RequestSaveGame();
                    ((RewardBackendAddonConfig)AddonConfig).OnGachaExpiredEvent.Invoke();
                }
            }
        }
    }
}
