/*
 * Tests the gacha tab of the rewards popup: its price and icons, buying a RewardItemMisteryBox
 * with hard and then soft currency, revealing and claiming its cards, and claiming a box left
 * pending. Click captures console errors so that analytics lines can be checked. AssertGiven
 * compares the wallet with totals built from a box's rewards. OpenRewards starts the game anew, so
 * calling it again mid-test checks what was saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Rewards.Implementation;
using DRATAVIO.VALVAREX.SaveGame.Data;
using DRATAVIO.VALVAREX.UI.Windows;
using DRATAVIO.VALVAREX.UI.Windows.Components.B01_Rewards;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.Addons.Data.Implementation;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class RewardsTests : GameRun
    {
        private B01_RewardsWindowViewController m_rewards;

        public RewardsTests()
        {
            OpenRewards();
        }



        private static RewardItemMisteryBox Box
        {
            // Reward of the first gacha inventory entry, cast to a box. It throws if the inventory
            // is empty or if the first reward is of another type.
            get { return (RewardItemMisteryBox)Rewards.GachaInventory.First().Reward; }
        }

        private BoxOpenerProxy Opener
        {
            get { return m_rewards.RewardOpenerProxy; }
        }

        // Starts the game and opens the rewards popup over the garage.
        private void OpenRewards()
        {
            Start();
            WindowMgr.NavigateTo(WindowId.C02_Garage);
            WindowMgr.NavigateTo(WindowId.B01_Rewards);
            m_rewards = Find<B01_RewardsWindowViewController>();
        }

        private RewardCarItemProxy[] ActiveIcons()
        {
            return m_rewards.GachaRewardChilds.Where(i => i.activeSelf).Select(i => i.GetComponent<RewardCarItemProxy>()).ToArray();
        }

        private static string Click(string _button)
        {
            // Redirects Console.Error into a buffer for the click so tests can search it for
            // analytics lines. The finally restores the previous writer even if the click throws.
            StringWriter log = new StringWriter();
            TextWriter stderr = Console.Error;
            Console.SetError(log);
            try
            {
                Player.Execute("click " + _button, TextWriter.Null);
            }
            finally
            {
                Console.SetError(stderr);
            }
            return log.ToString();
        }

        private static bool IsRevealed(RewardCarItemProxy _card)
        {
            // A card counts as revealed only when its animator's RevealCard flag is set and its
            // button can no longer be pressed.
            return _card.FxAnimator.GetBool("RevealCard") && !_card.GetComponent<Button>().interactable;
        }

        // Each reward of the box added to its wallet currency; _before becomes the wallet expected.
        private static void AssertGiven(Dictionary<string, uint> _before, RewardItemMisteryBox _box)
        {
            foreach (RewardItem reward in _box.Rewards)
            {
                RewardItemCurrency currency = reward as RewardItemCurrency;
                RewardItemCarBlueprint blueprint = reward as RewardItemCarBlueprint;
                RewardItemUpgradePoint points = reward as RewardItemUpgradePoint;
                // Currency rewards use their own name and blueprints use the wallet's name for
                // their type. Anything else is read as upgrade points: HANDLING maps to Handling,
                // BRAKE to Brake, and every other type to Power.
                string name = currency != null ? currency.CurrencyName : blueprint != null ? VALVAREXWallet.GetBlueprintCurrencyName(blueprint.Type)
                    : "Upgrade Point " + (points.Type == UpgradeType.HANDLING ? "Handling" : points.Type == UpgradeType.BRAKE ? "Brake" : "Power");
                uint before;
                // A currency not yet in _before reads as 0 from TryGetValue, so a first reward of
                // 5 stores 5.
                _before.TryGetValue(name, out before);
                _before[name] = before + (currency != null ? currency.Quantity : blueprint != null ? blueprint.Quantity : points.Quantity);
            }
            // Every key is compared, including currencies the box did not touch, so any other
            // wallet change also fails.
            foreach (KeyValuePair<string, uint> expected in _before)
            {
                Assert.Equal(expected.Value, Wallet.GetQuantityOfCurrency(expected.Key));
            }
        }

        [Fact]
        public void TheGachaTabShowsTheBoxItsPriceAndOneIconPerRewardType()
        {
            Assert.Equal("10", m_rewards.GachaPriceLabel.text);
            Assert.True(m_rewards.GachaPurchaseButton.interactable);
            Assert.True(m_rewards.GachaPurchaseButton.gameObject.activeSelf);
            Assert.False(m_rewards.GachaOpenPendingButton.gameObject.activeSelf);

            // Coins, gold, two cars' blueprints and the three stats' upgrade points.
            RewardCarItemProxy[] icons = ActiveIcons();
            Assert.Equal(7, icons.Length);
            Assert.Equal(2, icons.Count(i => i.CurrencyGO.activeSelf));
            Assert.DoesNotContain(icons, i => i.CurrencyGO.activeSelf && i.CarNameLabel.gameObject.activeInHierarchy);
            Assert.Equal(new[] { "Buggy", "Coupe" }, icons.Where(i => i.BlueprintGO.activeSelf).Select(i => i.CarNameLabel.text));
            Assert.Equal(new[] { "Power", "Brakes", "Control" }, icons.Where(i => i.UpgradeGO.activeSelf).Select(i => i.UpgradeTypeLabel.text));

            // Back leads to the garage; shown again, the icons past the predefined four are reused, not added.
            Click("InputBack");
            Assert.Null(WindowMgr.CurrentPopup);
            Assert.Equal(WindowId.C02_Garage, WindowMgr.CurrentWindow.WindowId);
            WindowMgr.NavigateTo(WindowId.B01_Rewards);
            m_rewards = Find<B01_RewardsWindowViewController>();
            Assert.Equal(7, ActiveIcons().Length);
            // Seven active icons less the four predefined ones leaves 3 created under the list
            // parent, counted with inactive ones included. Reopening the popup keeps this at 3.
            Assert.Equal(3, m_rewards.GachaRewardListParent.GetComponentsInChildren<RewardCarItemProxy>(true).Length);
        }

        [Fact]
        public void BuyingTakesThePriceQueuesTheBoxAndStartsTheOpenerOnlyWhenAffordable()
        {
            // Hard starts at 20 here: spending 11 leaves 9, one short of the price of 10. The
            // first purchase therefore fails, yet it still logs the purchase_gacha line, charges
            // nothing and opens B14.
            Wallet.SpendOfCurrency("Hard", 11);
            Assert.Contains("analytics: purchase_gacha rewards=5", Click("GachaPurchaseButton"));
            Assert.Equal(9u, Wallet.GetQuantityOfCurrency("Hard"));
            Assert.Equal(0, Rewards.Pending2ClaimRewardCount);
            Assert.False(Opener.gameObject.activeSelf);
            Assert.Equal(WindowId.B14_NotEnoughCurrency, WindowMgr.CurrentPopup.WindowId);
            Click("InputBack");

            // Earning 1 gives exactly 10. Buying spends it all to 0, queues the box and shows the
            // opener with 5 items while the popup and the window under it hide.
            Wallet.EarnOfCurrency("Hard", 1);
            Click("GachaPurchaseButton");
            Assert.Equal(0u, Wallet.GetQuantityOfCurrency("Hard"));
            Assert.True(Rewards.HasPending2ClaimReward(Box));
            Assert.True(Opener.gameObject.activeSelf);
            Assert.True(Opener.TapToOpenGO.activeSelf);
            Assert.Equal("5", Opener.ItemCountLabel.text);
            Assert.False(m_rewards.PopUpWindow.activeSelf);
            Assert.False(WindowMgr.CurrentWindow.Controller.gameObject.activeSelf);

            // The next box sells for soft currency only.
            Opener.OnTapContinueClick();
            uint hard = Wallet.GetQuantityOfCurrency("Hard");
            uint soft = Wallet.GetQuantityOfCurrency("Soft");
            Assert.Equal("2000", m_rewards.GachaPriceLabel.text);
            Click("GachaPurchaseButton");
            Assert.Equal(soft - 2000, Wallet.GetQuantityOfCurrency("Soft"));
            Assert.Equal(hard, Wallet.GetQuantityOfCurrency("Hard"));
            Assert.True(Rewards.HasPending2ClaimReward(Box));
        }

        [Fact]
        public void OpeningRevealsTheCardsAndContinueClaimsTheRewardsLogsAndSaves()
        {
            Click("GachaPurchaseButton");
            RewardItemMisteryBox box = Box;
            // Copied before claiming so AssertGiven can add the box's rewards onto the wallet as
            // it was.
            Dictionary<string, uint> wallet = new Dictionary<string, uint>(Wallet.Currencies);

            Click("TapToOpenButton");
            Assert.False(Opener.TapToOpenGO.activeSelf);
            RewardCarItemProxy[] resume = Opener.ResumeGO.GetComponentsInChildren<RewardCarItemProxy>();
            Assert.Equal(5, resume.Length);
            Assert.DoesNotContain(resume, IsRevealed);

            // One card at a time, then, past the last, all of them.
            for (int i = 0; i < 5; i++)
            {
                // The first reveal uses TapToRevealButton and later ones use NextRevealButton.
                // Each shows a single revealed card under RevealItemParent while the summary stays
                // hidden.
                Click(i == 0 ? "TapToRevealButton" : "NextRevealButton");
                RewardCarItemProxy card = Opener.RevealItemParent.GetComponentsInChildren<RewardCarItemProxy>().Single();
                Assert.True(IsRevealed(card));
                Assert.False(Opener.ResumeGO.activeSelf);
            }
            Click("NextRevealButton");
            // A sixth click, past the fifth card, returns to the summary. After two seconds every
            // card there reads as revealed and ChangeButton is set.
            Player.Wait(2f);
            Assert.All(resume, card => Assert.True(IsRevealed(card)));
            Assert.True(Opener.continueButtonAnimation.GetBool("ChangeButton"));

            // Claiming logs gacha_claimed with double=False and pays out. It also clears the
            // pending box, closes the opener, and brings back the popup and the window with the
            // 2000 box and 3 icons.
            Assert.Contains("analytics: gacha_claimed gacha_id=0 double=False", Click("ContinueButton"));
            AssertGiven(wallet, box);
            Assert.Equal(0, Rewards.Pending2ClaimRewardCount);
            Assert.False(Opener.gameObject.activeSelf);
            Assert.True(m_rewards.PopUpWindow.activeSelf);
            Assert.True(WindowMgr.CurrentWindow.Controller.gameObject.activeSelf);
            Assert.Equal("2000", m_rewards.GachaPriceLabel.text);
            Assert.Equal(3, ActiveIcons().Length);

            // Saved: after a restart the wallet holds the rewards and nothing waits to be claimed.
            OpenRewards();
            // A new box is passed, not the claimed one, so the claimed rewards are not added
            // twice. The totals already in wallet are checked against the reloaded user.
            AssertGiven(wallet, new RewardItemMisteryBox());
            Assert.Equal(0, Rewards.Pending2ClaimRewardCount);
            Assert.Equal("2000", m_rewards.GachaPriceLabel.text);
        }

        [Fact]
        public void ABoxBoughtAndNotClaimedOpensFromOpenPendingWithoutPayingAgain()
        {
            Click("GachaPurchaseButton");
            RewardItemMisteryBox box = Box;

            // Restarts with the bought box still pending. Hard reads 10, the starting 20 less the
            // 10 paid, so the purchase was saved.
            OpenRewards();
            Dictionary<string, uint> wallet = new Dictionary<string, uint>(Wallet.Currencies);
            Assert.Equal(10u, wallet["Hard"]);
            Assert.False(m_rewards.GachaPurchaseButton.gameObject.activeSelf);
            Assert.True(m_rewards.GachaOpenPendingButton.gameObject.activeSelf);

            // Opening the pending box charges nothing. Continue, tapped without revealing any
            // card, still pays out the box and swaps the buttons back.
            Click("GachaOpenPendingButton");
            Assert.True(Opener.gameObject.activeSelf);
            Assert.Equal(10u, Wallet.GetQuantityOfCurrency("Hard"));
            Click("ContinueButton");
            AssertGiven(wallet, box);
            Assert.Equal(0, Rewards.Pending2ClaimRewardCount);
            Assert.True(m_rewards.GachaPurchaseButton.gameObject.activeSelf);
            Assert.False(m_rewards.GachaOpenPendingButton.gameObject.activeSelf);
        }
    }
}
