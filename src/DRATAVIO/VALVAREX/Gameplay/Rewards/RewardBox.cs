using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.Addons.Config;
using GameLibrary.Gameplay.Rewards.Addons.Data.Implementation;
using UnityEngine;

namespace DRATAVIO.VALVAREX.Gameplay.Rewards
{
    /// <summary>
    /// A box of rewards lying in the action level. The car driving through it (what its trigger
    /// does) picks it up: a box of the rewards of the tweaks' gacha box GachaBoxId, unlocking in
    /// UnlockTimeInSeconds, goes into the inventory and this one disappears; with the inventory
    /// full it stays.
    /// </summary>
    public class RewardBox : MonoBehaviour
    {
        public int GachaBoxId;
        public int UnlockTimeInSeconds;

        //-----------------------------------------------------------------------------

        public void PickUp()
        {
            RewardBackendAddon rewardAddon = (RewardBackendAddon)GameApp.Instance.GetAddon<IBackendAddon>(RewardBackendAddon.ADDON_TOKEN);
            RewardItemMisteryBox box = ((VALVAREXRewardSpawner)((RewardBackendAddonConfig)rewardAddon.AddonConfig).SpawnManager).SpawnBox(GachaBoxId);
            box.RequiredTime2UnlockInSeconds = UnlockTimeInSeconds;
            if (rewardAddon.PickUp(box))
            {
                gameObject.SetActive(false);
            }
        }
    }
}
