using GameLibrary.Core.UI.Windows.ViewController;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Windows
{
    /// <summary>
    /// Opens the rewards popup on its free-roam tab instead of the gacha tab.
    /// </summary>
    [CreateAssetMenu(menuName = "DRATAVIO/ECDS 2017/UI/Window Configuration/B01_Rewards")]
    public class B01_RewardsWindowViewConfiguration : WindowConfiguration
    {
        public bool RewardShowFreeRoam;
    }
}
