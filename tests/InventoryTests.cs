/*
 * Tests the reward inventory: four slots shown in M300, an unlocker that works on one box at a
 * time, the P303, P304, P305 and P301 popups, and the free-roam tab of the in-drive B01 rewards
 * window. PutBox writes boxes straight into the saved RewardInventorySlots, each worth 100 soft, 2
 * hard and 5 Buggy blueprints. The wallet totals asserted start from a new user's 3000 soft, 20
 * hard and 10 Buggy blueprints. Player.Wait advances timed states, and Start midway restarts on
 * the same save to check what was kept.
 */
using System;
using System.IO;
using System.Linq;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Rewards.Implementation;
using DRATAVIO.VALVAREX.SaveGame.Data;
using DRATAVIO.VALVAREX.UI.Windows;
using DRATAVIO.VALVAREX.UI.Windows.Components;
using DRATAVIO.VALVAREX.UI.Windows.Components.B01_Rewards;
using DRATAVIO.VALVAREX.UI.Windows.Components.B001_Rewards;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Gameplay.Rewards.Addons;
using GameLibrary.Gameplay.Rewards.Addons.Data;
using GameLibrary.Gameplay.Rewards.Addons.Data.Implementation;
using GameLibrary.Gameplay.Rewards.SaveGame.Data;
using StandIn;
using Xunit;

namespace Game.Tests
{
    public class InventoryTests : GameRun
    {
        public InventoryTests()
        {
            Start();
        }



        private static RewardBackendAddon RewardAddon
        {
            get { return GameApp.Instance.GetAddon<RewardBackendAddon>(RewardBackendAddon.ADDON_TOKEN); }
        }

        // A box put into an inventory slot, as a pick-up does: 100 coins, 2 gold, 5 Buggy blueprints.
        private static RewardItemMisteryBox PutBox(int _slot, int _unlockSeconds)
        {
            // Each call builds a new box, so facts can check with Assert.Same that the exact box
            // moved into the unlocker.
            RewardItemMisteryBox box = new RewardItemMisteryBox { RequiredTime2UnlockInSeconds = _unlockSeconds };
            box.Rewards.Add(new RewardItemCurrency { CurrencyName = "Soft", Quantity = 100 });
            box.Rewards.Add(new RewardItemCurrency { CurrencyName = "Hard", Quantity = 2 });
            box.Rewards.Add(new RewardItemCarBlueprint { Type = CarType.BUGGY, Quantity = 5 });
            // The box goes straight into the saved slot data, overwriting whatever the slot held.
            Rewards.RewardInventorySlots[_slot] = box;
            return box;
        }

        private static VALVAREX_Inventory_RewardChest[] OpenInventory()
        {
            WindowMgr.NavigateTo(WindowId.M300_Rewards);
            // The returned views update in place, so one array can be checked again after waits
            // and clicks.
            return Find<M300_RewardsWindowViewController>().inventoryClaimPanel.Slots;
        }

        // The slot's views: "empty", "stored", "unlocking" or "toclaim", by the one active.
        private static string Shown(VALVAREX_Inventory_RewardChest _slot)
        {
            // "none" means no view is active, so a broken slot fails with a visible value rather
            // than a wrong state.
            return _slot.EmptyView.gameObject.activeSelf ? "empty" : _slot.StoredView.gameObject.activeSelf ? "stored"
                : _slot.UnlockingView.gameObject.activeSelf ? "unlocking" : _slot.ClaimView.gameObject.activeSelf ? "toclaim" : "none";
        }


        private static WindowId Popup
        {
            // No open popup maps to WindowId.Invalid, so every check compares one value type.
            get { return WindowMgr.CurrentPopup == null ? WindowId.Invalid : WindowMgr.CurrentPopup.WindowId; }
        }

        [Fact]
        public void EachSlotShowsEmptyStoredUnlockingOrToClaimFromTheSavedInventory()
        {
            PutBox(0, 3600);
            // Slot 2's 90-second box starts unlocking before the restart, so its countdown must
            // survive it.
            RewardAddon.Start2UnlockFromInventory(PutBox(2, 90));
            Start();

            VALVAREX_Inventory_RewardChest[] slots = OpenInventory();
            Assert.Equal(new[] { "stored", "empty", "unlocking", "empty" }, slots.Select(Shown));
            Assert.Equal("01:00:00", slots[0].lb_TimerStoredView.text);
            // The restart takes a moment of real time off the unlock.
            Assert.Matches("^01:(30|29)$", slots[2].lb_TimerUnlockingView.text);

            // After 30 more seconds about 60 remain. Another 61 seconds passes the 90-second
            // total, and slot 2 turns to toclaim while slot 0 stays stored.
            Player.Wait(30f);
            Assert.Matches("^(01:00|00:59)$", slots[2].lb_TimerUnlockingView.text);
            Player.Wait(61f);
            Assert.Equal(new[] { "stored", "empty", "toclaim", "empty" }, slots.Select(Shown));
        }

        [Fact]
        public void AStoredBoxUnlocksWhenTheUnlockerIsFreeElseTheHardCurrencyPopupOpens()
        {
            RewardItemMisteryBox first = PutBox(0, 3600);
            PutBox(1, 60);
            VALVAREX_Inventory_RewardChest[] slots = OpenInventory();

            // The first unlock moves the box from inventory slot 0 into unlocker slot 0. The
            // slot's view then follows the unlocker and shows the full hour.
            Assert.Contains("analytics: item_activated unlock_seconds=3600", Logged(slots[0].UnlockChestButtonClic));
            Assert.Equal("unlocking", Shown(slots[0]));
            Assert.Equal("01:00:00", slots[0].lb_TimerUnlockingView.text);
            Assert.Same(first, Rewards.RewardUnlockerSlots[0].Reward);
            Assert.Null(Rewards.RewardInventorySlots[0]);

            // With the unlocker busy, the second box stays stored and the hard-currency unlock
            // popup opens instead.
            slots[1].UnlockChestButtonClic();
            Assert.Equal(WindowId.P305_Rewards, Popup);
            Assert.Equal("stored", Shown(slots[1]));
            Assert.Equal("4", Find<VALVAREX_Inventory_UnLockWithHardCurrencyPopUp>().lb_UnlockPopUp_Price.text);
        }

        [Fact]
        public void AVideoSkipsTheSkipTimeAndHardCurrencyUnlocksAtOnceIntoTheReveal()
        {
            PutBox(0, 3600);
            VALVAREX_Inventory_RewardChest[] slots = OpenInventory();
            slots[0].UnlockChestButtonClic();

            slots[0].ShowSkipTimePopUP();
            Assert.Equal(WindowId.P304_Rewards, Popup);
            // The video skips 30 minutes, so the 60:00 countdown drops to 30:00 and one daily
            // video is counted.
            Assert.Equal("-30:00", Find<VALVAREX_Inventory_SkipTimePopup>().lb_SkipTimePopUp_ButtonVideo.text);
            Assert.Contains("analytics: incentivized_video placement=chest_skip_incentivized", Logged(() => Click("SkipWithVideoButton")));
            Assert.Equal(WindowId.Invalid, Popup);
            Assert.Equal("30:00", slots[0].lb_TimerUnlockingView.text);
            Assert.Equal(1, Rewards.DailyVideosWatched);

            slots[0].ShowUnlokWithCurrencyPopUP();
            Assert.Equal("4", Find<VALVAREX_Inventory_UnLockWithHardCurrencyPopUp>().lb_UnlockPopUp_Price.text);
            // Paying 4 hard (20 to 16) finishes the unlock at once and opens the P301 reveal with
            // the unlocker ready to claim.
            Click("UnlockNowButton");
            Assert.Equal(16u, Wallet.GetQuantityOfCurrency("Hard"));
            Assert.Equal(WindowId.P301_Rewards, Popup);
            Assert.True(Rewards.RewardUnlockerSlots[0].CanBeClaim);

            // Backing out of the reveal without claiming leaves the box ready, shown as toclaim.
            WindowMgr.Back();
            Assert.Equal("toclaim", Shown(slots[0]));
        }

        [Fact]
        public void ClaimOpensTheRevealAndClaimX2WithAVideoDoublesTheRewards()
        {
            PutBox(3, 10);
            VALVAREX_Inventory_RewardChest[] slots = OpenInventory();
            slots[3].UnlockChestButtonClic();
            // Eleven seconds pass the box's 10-second unlock, so it is ready to claim.
            Player.Wait(11f);
            RewardUnlocker unlocker = Rewards.RewardUnlockerSlots[0];

            slots[3].ShowClaimRewardChestPopUP();
            Assert.Equal(WindowId.P303_Rewards, Popup);
            // A plain claim opens P301 on this unlocker without doubling.
            Click("ClaimNowButton");
            Assert.Equal(WindowId.P301_Rewards, Popup);
            Assert.Same(unlocker, StandIn.Assets.Load<P301_RewardsWindowConfiguration>("P301_RewardsWindowConfiguration").Reward2Open);
            Assert.False(unlocker.ShouldGiveDoubleQuantity);

            WindowMgr.Back();
            Assert.Equal(WindowId.Invalid, Popup);
            slots[3].ShowClaimRewardChestPopUP();
            // The doubled claim closes with 3000 + 2×100 = 3200 soft, 20 + 2×2 = 24 hard and 10 +
            // 2×5 = 20 Buggy blueprints.
            Assert.Contains("analytics: incentivized_video placement=chest_x2_incentivized", Logged(() => Click("ClaimX2Button")));
            Assert.Equal(WindowId.P301_Rewards, Popup);
            Assert.True(unlocker.ShouldGiveDoubleQuantity);
            Click("TapToOpenButton");
            Assert.All(Find<P301_OpenCardsController>().GetComponentsInChildren<CardItem>(), card => Assert.True(card.DoubleGizmo.activeSelf));

            Find<P301_OpenCardsController>().OnClaimCompletedButton();
            Assert.Equal(3200u, Wallet.GetQuantityOfCurrency("Soft"));
            Assert.Equal(24u, Wallet.GetQuantityOfCurrency("Hard"));
            Assert.Equal(20u, Wallet.GetQuantityOfCurrency(VALVAREXWallet.GetBlueprintCurrencyName(CarType.BUGGY)));
        }

        [Fact]
        public void TheRevealOpensTheBoxFlipsTheCardsAndClaimEmptiesTheSlotLogsAndSaves()
        {
            PutBox(1, 10);
            VALVAREX_Inventory_RewardChest[] slots = OpenInventory();
            slots[1].UnlockChestButtonClic();
            Player.Wait(11f);
            slots[1].ShowClaimRewardChestPopUP();
            Click("ClaimNowButton");

            P301_OpenCardsController cards = Find<P301_RewardsWindowViewController>().OpenCardsController;
            // The cards stay inactive until TapToOpenButton is clicked. They then appear hidden,
            // in the order of the box's rewards.
            Assert.False(cards.gameObject.activeSelf);
            Click("TapToOpenButton");
            Assert.True(cards.gameObject.activeSelf);
            RewardCardItem[] items = cards.CardsItemParent.GetComponentsInChildren<RewardCardItem>();
            CardItem[] faces = cards.CardsItemParent.GetComponentsInChildren<CardItem>();
            Assert.Equal(new[] { "SOFT_CURRENCY", "HARD_CURRENCY", "BLUEPRINT_BUGGY" }, faces.Select(f => f.ItemLabel.text));
            Assert.All(faces, f => Assert.True(f.IsHidden));

            // Tapping the second card reveals only that one. RevealAll plus a two-second wait
            // reveals the rest and shows the continue container.
            items[1].OnTap();
            Assert.Equal(new[] { true, false, true }, faces.Select(f => f.IsHidden));
            Click("RevealAllButton");
            Player.Wait(2f);
            Assert.All(faces, f => Assert.False(f.IsHidden));
            Assert.True(cards.ContinueCardsContainerGO.activeSelf);

            // Claiming logs three rewards without doubling, closes the popup, adds 100 soft (3000
            // to 3100) and empties the slot.
            Assert.Contains("analytics: item_claimed rewards=3 double=False", Logged(() => Click("ClaimCardsButton")));
            Assert.Equal(WindowId.Invalid, Popup);
            Assert.Equal(3100u, Wallet.GetQuantityOfCurrency("Soft"));
            Assert.Equal("empty", Shown(slots[1]));

            // The claim and the emptied slot are both in the save after a restart.
            Start();
            Assert.Equal(3100u, Wallet.GetQuantityOfCurrency("Soft"));
            Assert.Equal(new[] { "empty", "empty", "empty", "empty" }, OpenInventory().Select(Shown));
        }

        [Fact]
        public void TheFreeRoamTabUnlocksATappedBoxSkipsOrPaysItsWaitAndClaimsItInTheOpener()
        {
            PutBox(0, 1900);
            PutBox(1, 3600);
            // Opened from the pause of a drive, where time stands still.
            WindowMgr.NavigateTo(WindowId.C03_CarConfig);
            Click("NextButton");
            Click("SpawnHarbour");
            Click("PauseButton");
            Click("RewardButton");
            Assert.Equal(0f, UnityEngine.Time.timeScale);
            B01_RewardsWindowViewController rewards = Find<B01_RewardsWindowViewController>();

            Click("ShowFreeRoamButton");
            Assert.False(rewards.GachaPurchaseButton.gameObject.activeInHierarchy);
            // UnlockButton moves box 0 into the unlocker, leaving only slot 1 filled in the list.
            // 1900 seconds reads 00:31:40.
            Click("UnlockButton");
            VALVAREXRewardItemProxy[] items = rewards.FreeRoamRewardItemList.GetComponentsInChildren<VALVAREXRewardItemProxy>();
            Assert.Equal(new[] { false, true, false, false }, items.Select(i => i.HaveParent.activeSelf));
            VALVAREXRewardUnlockerProxy unlocker = rewards.FreeRoamRewardUnlockerList.GetComponentsInChildren<VALVAREXRewardUnlockerProxy>().Single();
            Assert.Equal("00:31:40", unlocker.CountDownTimerLabel.text);
            Assert.Equal("Skip 0 hours and 30 min", unlocker.VideoSkipButtonLabel.text);
            Assert.True(rewards.FreeRoamBlockInventoryBannerLabel.gameObject.activeSelf);

            // A video that takes off all the time left reads so, as in the skip popup.
            Player.Wait(100f);
            Assert.Equal("00:30:00", unlocker.CountDownTimerLabel.text);
            Assert.Equal("Skip the wait", unlocker.VideoSkipButtonLabel.text);
            Click("VideoSkipButton");
            Assert.True(unlocker.ShowIsReady.activeSelf);

            // ClaimReady opens the opener, and Continue claims the box: soft goes from 3000 to
            // 3100 and the unlocker slot is cleared.
            Click("ClaimReadyButton");
            Assert.True(rewards.RewardOpenerProxy.gameObject.activeSelf);
            Assert.Contains("analytics: item_claimed rewards=3 double=False", Logged(() => Click("ContinueButton")));
            Assert.Equal(3100u, Wallet.GetQuantityOfCurrency("Soft"));
            Assert.Null(Rewards.RewardUnlockerSlots[0]);
            Assert.False(rewards.RewardOpenerProxy.gameObject.activeSelf);

            // Paid for, an unlocking box opens at once.
            Click("UnlockButton");
            Click("PayHardCurrencyButton");
            Assert.Equal(18u, Wallet.GetQuantityOfCurrency("Hard"));
            Assert.True(rewards.RewardOpenerProxy.gameObject.activeSelf);
        }
    }
}
