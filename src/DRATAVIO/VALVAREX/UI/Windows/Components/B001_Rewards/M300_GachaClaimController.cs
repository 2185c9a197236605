/*
 * Runs the gacha panel of the rewards window for the first unlocker in the gacha inventory. A
 * purchase spends the box's price, reports it to analytics, stores the box as pending to claim and
 * opens the reveal. DynamicConfigure reads that pending flag to show either the purchase button or
 * the open-pending button, and it runs again each time the reveal closes. Initialize must run
 * before the reveal can open, since it supplies the window manager.
 */
using System.Linq;
using DRATAVIO.VALVAREX.Analytics;
using DRATAVIO.VALVAREX.UI.Components;
using GameLibrary.Core.App;
using GameLibrary.Core.SaveGame.Data;
using GameLibrary.Core.UI.Windows.Controller;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.Addons.Data.Implementation;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DRATAVIO.VALVAREX.UI.Windows.Components.B001_Rewards
{
    /// <summary>
    /// The gacha panel of M300: the box on offer with its price (hard currency where it sells for
    /// it, else soft, as in B01); bought, or bought before and not claimed, it opens in the reveal,
    /// and the panel shows the next box once the reveal closes.
    /// </summary>
    public class M300_GachaClaimController : MonoBehaviour
    {
        public MisteryBoxVisual GachaBox;
        public TMP_Text GachaPriceLabel;
        public Button GachaPurchaseButton;
        public Button GachaOpenPendingButton;
        public PurchaseGachaFireAnalytics GachaFireAnalytics;
        // The reveal, shared with the chest slots.
        public P301_RewardsWindowConfiguration RevealWindowConfiguration;

        private WindowManager m_windowMgr;

        //---

        public void Initialize(WindowManager _windowMgr)
        {
            m_windowMgr = _windowMgr;
            // Subscribed here so the price and buttons refresh after the reveal closes; OnDestroy
            // removes the listener.
            RevealWindowConfiguration.OnCloseClickEvent.AddListener(DynamicConfigure);
        }

        public void DynamicConfigure()
        {
            // First() throws InvalidOperationException on an empty gacha inventory, so at least
            // one unlocker must exist.
            GachaUnlocker gacha = Data.GachaInventory.First();
            bool pending = Data.HasPending2ClaimReward(gacha.Reward);
            GachaBox.SetRewardVisualRepresentation(gacha.Reward);
            GachaPriceLabel.text = Price(gacha).ToString();
            GachaPurchaseButton.gameObject.SetActive(!pending);
            GachaOpenPendingButton.gameObject.SetActive(pending);
        }

        //---

        public void OnPurchaseGacha()
        {
            GachaUnlocker gacha = Data.GachaInventory.First();
            // The spend is attempted only when the unlocker can be claimed, and a refused spend
            // leaves everything as it was. The currency matches Price: an unlocker usable with
            // hard currency and priced at 50 spends 50 "Hard".
            if (gacha.CanBeClaim && GameApp.Instance.UserMgr.GetCurrentUser.Wallet.SpendOfCurrency(gacha.CanUseHardCurrency ? "Hard" : "Soft", Price(gacha)))
            {
                GachaFireAnalytics.Reward = (RewardItemMisteryBox)gacha.Reward;
                GachaFireAnalytics.OnClick();
                // Recorded before the reveal opens, so the box stays pending to claim, and while
                // it does, DynamicConfigure shows the open-pending button.
                Data.AddPending2ClaimReward(gacha.Reward, false);
                OnOpenPendingGacha();
            }
        }

        public void OnOpenPendingGacha()
        {
            // Set again on every opening because the configuration object is shared with the chest
            // slots.
            RevealWindowConfiguration.Reward2Open = Data.GachaInventory.First();
            m_windowMgr.NavigateTo(WindowId.P301_Rewards, RevealWindowConfiguration);
        }

        //---

        private void OnDestroy()
        {
            // m_windowMgr is set only in Initialize, the same call that subscribes, so its
            // presence shows that a listener exists to remove.
            if (m_windowMgr != null)
            {
                RevealWindowConfiguration.OnCloseClickEvent.RemoveListener(DynamicConfigure);
            }
        }

        private static uint Price(GachaUnlocker _gacha)
        {
            // Hard currency takes priority: an unlocker usable with hard currency is always priced
            // in it, whatever its soft price.
            return _gacha.CanUseHardCurrency ? _gacha.RequiredHardCurrency2Unlock : _gacha.RequiredSoftCurrency2Unlock;
        }

        private static RewardAddonUserData Data
        {
            // Looked up on every use, so it always follows whichever user is current at that
            // moment.
            get { return (RewardAddonUserData)GameApp.Instance.UserMgr.GetCurrentUser.GetAddonData(RewardBackendAddon.ADDON_TOKEN); }
        }
    }
}
