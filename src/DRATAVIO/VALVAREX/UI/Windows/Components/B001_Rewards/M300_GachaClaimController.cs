using System.Linq;
using DRATAVIO.VALVAREX.UI.Components;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Windows.Controller;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using TMPro;
using UnityEngine;

namespace DRATAVIO.VALVAREX.UI.Windows.Components.B001_Rewards
{
    /// <summary>
    /// The gacha panel of M300: the box on offer with its price (hard currency first, as B01 sells
    /// it); its button opens B01 to buy it.
    /// </summary>
    public class M300_GachaClaimController : MonoBehaviour
    {
        public MisteryBoxVisual GachaBox;
        public TMP_Text GachaPriceLabel;

        private WindowManager m_windowMgr;

        //---

        public void Initialize(WindowManager _windowMgr)
        {
            m_windowMgr = _windowMgr;
        }

        public void DynamicConfigure()
        {
            RewardAddonUserData data = (RewardAddonUserData)GameApp.Instance.UserMgr.GetCurrentUser.GetAddonData(RewardBackendAddon.ADDON_TOKEN);
            GachaUnlocker gacha = data.GachaInventory.First();
            GachaBox.SetRewardVisualRepresentation(gacha.Reward);
            GachaBox.StartIdleAnimation();
            GachaPriceLabel.text = (gacha.CanUseHardCurrency ? gacha.RequiredHardCurrency2Unlock : gacha.RequiredSoftCurrency2Unlock).ToString();
        }

        //---

        public void OpenGachaButtonClick()
        {
            m_windowMgr.NavigateTo(WindowId.B01_Rewards, null);
        }
    }
}
