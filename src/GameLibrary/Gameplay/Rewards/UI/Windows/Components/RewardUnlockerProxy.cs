using System.Collections;
using GameLibrary.Core.App;
using GameLibrary.Core.Utils.CustomYields;
using GameLibrary.Core.UI.Windows.Utils;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using TMPro;
using UnityEngine;

namespace GameLibrary.Gameplay.Rewards.UI.Windows.Components
{
    /// <summary>
    /// An unlocker slot of a RewardUnlockerList: the reward unlocking there with its time left,
    /// shown again every second while enabled, or none for an empty slot; FreeClaimClick claims
    /// it once unlocked.
    /// </summary>
    public class RewardUnlockerProxy : ProxyListItem<RewardUnlocker>
    {
        public TMP_Text CountDownTimerLabel;

        //-----------------------------------------------------------------------------

        /// <summary>
        /// Claims the unlocked reward into the wallet and refreshes the list.
        /// </summary>
        public virtual void FreeClaimClick()
        {
            RewardAddonUserData data = (RewardAddonUserData)GameApp.Instance.UserMgr.GetCurrentUser.GetAddonData(RewardBackendAddon.ADDON_TOKEN);
            if (data.ClaimRewardFromUnlocker(Item))
            {
                m_owner.Refresh();
            }
        }

        //-----------------------------------------------------------------------------

        protected override void OnEnable()
        {
            base.OnEnable();
            StartCoroutine(UpdateUIStateEverySecond());
        }

        protected override void DoTranslateImpl()
        {
        }

        protected override void SetDataImpl()
        {
            UpdateUIState();
        }

        // Every slot is listed.
        protected override bool WillBeFiltered( string _text )
        {
            return false;
        }

        private IEnumerator UpdateUIStateEverySecond()
        {
            while (true)
            {
                yield return new Wait4SecondsRealtime(1f);
                if (Item != null)
                {
                    UpdateUIState();
                }
            }
        }

        protected virtual void UpdateUIState()
        {
            if (Item != null)
            {
                CountDownTimerLabel.text = Item.RealPendingTime.ToString(@"hh\:mm\:ss");
            }
        }
    }
}
