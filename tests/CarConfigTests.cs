/*
 * Tests the car configuration screen for the car reached by going one car to the left from the
 * welcome screen: upgrade levels, rank, costs and locks, paint previews and purchases, the
 * confirmation shown when leaving with a paint previewed, and Back. Car reads the current slot's
 * car data on every use, so its values after a restart come from the slot Start leaves current.
 * Stat picks a stat's row from the upgrade panel.
 */
using System;
using System.IO;
using System.Linq;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.SaveGame.Data;
using DRATAVIO.VALVAREX.UI.Garage;
using DRATAVIO.VALVAREX.UI.Windows;
using DRATAVIO.VALVAREX.UI.Windows.Components.C03_CarConfig;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Windows.Database;
using StandIn;
using Xunit;

namespace Game.Tests
{
    public class CarConfigTests : GameRun
    {
        private C03_CarConfigWindowViewController m_config;

        public CarConfigTests()
        {
            // Each test starts with this car's configuration open and m_config holding its
            // controller.
            Start();
            Click("TapToStartButton");
            Click("CarLeftButton");
            Click("NextButton");
            m_config = Find<C03_CarConfigWindowViewController>();
        }

        private static CarData Car
        {
            get { return GameApp.Instance.UserMgr.GetCurrentUser.GetCurrentSlot<VALVAREXSlot>().CurrentCarData; }
        }


        private UpgradeStatListItem Stat( UpgradeType _stat )
        {
            // First throws if the panel has no row for that stat.
            return m_config.UpgradeRootGO.GetComponentsInChildren<UpgradeStatListItem>().First(s => s.UpgradeType == _stat);
        }


        [Fact]
        public void TheUpgradePanelShowsTheCarRankAndEachStatsLevelCostAndLock()
        {
            Assert.Equal("Vintage", m_config.CarNameLabel.text);
            // The rank label reads upgrades done out of 9. The power counter reads "10/5", and
            // power is unlocked.
            Assert.Equal("0/9", m_config.CarRankLabel.text);

            UpgradeStatListItem power = Stat(UpgradeType.POWER);
            Assert.Equal("1", power.HeaderCurrentLevelLabel.text);
            Assert.Equal("500", power.SoftCurrencyPurchasePriceLabel.text);
            Assert.Equal("10/5", power.RequisitesChildsSingle.GetComponent<UpgradeRequirementStatListItem>().CounterLabel.text);
            Assert.False(power.ParentLock.activeSelf);

            // The second brake level needs the first power level; power is at its last level.
            Car.BrakeUpgradeLevel.StoredValue = 1;
            Car.SpeedUpdadeLevel.StoredValue = 3;
            // Leaving for the welcome screen and coming back rebuilds the panel from the levels
            // set just above.
            WindowMgr.NavigateTo(WindowId.C01_WelcomeScreen);
            WindowMgr.NavigateTo(WindowId.C03_CarConfig);
            Assert.True(Stat(UpgradeType.POWER).ParentMaxLevel.activeSelf);
            Assert.False(Stat(UpgradeType.BRAKE).ParentLock.activeSelf);
            Car.SpeedUpdadeLevel.StoredValue = 0;
            WindowMgr.NavigateTo(WindowId.C01_WelcomeScreen);
            WindowMgr.NavigateTo(WindowId.C03_CarConfig);
            Assert.True(Stat(UpgradeType.BRAKE).ParentLock.activeSelf);
        }

        [Fact]
        public void UpgradesSpendRaiseLevelAndRankSaveAndLogOnlyWhenMetUpToTheMaxLevel()
        {
            // The second purchase button raises the brake to level 1.
            Click("SoftCurrencyPurchaseButton 2");
            Assert.Equal(1, Car.BrakeUpgradeLevel.StoredValue);

            // Power level 1 brings the rank to 2 with the brake level, cuts the power points from
            // 10 to 5 and logs car_upgraded.
            string log = Logged(() => Click("SoftCurrencyPurchaseButton"));
            Assert.Equal(1, Car.SpeedUpdadeLevel.StoredValue);
            Assert.Equal(2, Car.CurrentRank);
            Assert.Equal(2000u, Wallet.GetQuantityOfCurrency("Soft"));
            Assert.Equal(5u, Wallet.GetQuantityOfCurrency("Upgrade Point Power"));
            Assert.Equal("2/9", m_config.CarRankLabel.text);
            Assert.Equal("2", Stat(UpgradeType.POWER).HeaderCurrentLevelLabel.text);
            Assert.Contains("car_upgraded car_id=0 stat=POWER level=1", log);

            // The second power level costs more points than are left.
            Click("SoftCurrencyPurchaseButton");
            Assert.Equal(1, Car.SpeedUpdadeLevel.StoredValue);

            // The last level is the third: its button goes.
            Wallet.EarnOfCurrency("Upgrade Point Power", 20);
            Wallet.EarnOfCurrency("Soft", 500);
            Wallet.EarnOfCurrency(VALVAREXWallet.GetBlueprintCurrencyName(CarType.VINTAGE), 2);
            Click("SoftCurrencyPurchaseButton");
            // The third level asks for points and blueprints, each on a card of its own.
            Assert.False(Stat(UpgradeType.POWER).RequisitesChildsSingle.activeSelf);
            // The earnings above pay for both remaining levels: the soft balance goes from 2500 to
            // 0 across the two clicks.
            Click("SoftCurrencyPurchaseButton");
            Assert.Equal(3, Car.SpeedUpdadeLevel.StoredValue);
            Assert.Equal(0u, Wallet.GetQuantityOfCurrency("Soft"));
            Assert.True(Stat(UpgradeType.POWER).ParentMaxLevel.activeSelf);
            Assert.False(Stat(UpgradeType.POWER).SoftCurrencyPurchaseButton.gameObject.activeInHierarchy);

            // The max level must survive Start.
            Start();
            Assert.Equal(3, Car.SpeedUpdadeLevel.StoredValue);
        }

        [Fact]
        public void TheWorkshopMarksThePaintsPreviewsOneAndOffersItsPriceOrApply()
        {
            Click("WorkshopButton");
            CarColorProxy[] paints = m_config.CarColorList.GetAllItems.Cast<CarColorProxy>().ToArray();
            CarColorProxy red = paints.First(p => p.Item.Id == CarColorType.RED);
            CarColorProxy blue = paints.First(p => p.Item.Id == CarColorType.BLUE);
            // Red is the stock paint and is active and unlocked; blue starts locked.
            Assert.True(red.StockGizmo.gameObject.activeSelf && red.ActiveGizmo.gameObject.activeSelf && !red.LockedGizmo.gameObject.activeSelf);
            Assert.True(blue.LockedGizmo.gameObject.activeSelf && !blue.StockGizmo.gameObject.activeSelf);

            Click("CarColorProxy 2");
            // Clicking a locked paint previews it on the garage car and offers its purchase for
            // 500 instead of Apply.
            Assert.Equal(CarColorType.BLUE, Find<GarageStandCarSelector>().Paint.Id);
            Assert.Equal("500", m_config.BuyPaintPriceLabel.text);
            Assert.True(m_config.BuyPaintGameObject.activeSelf);
            Assert.False(m_config.ApplyPaintButton.gameObject.activeSelf);
        }

        [Fact]
        public void BuyingPaintPaysAppliesSavesAndLogsOnlyWhenAffordable()
        {
            m_config.Change2CustomizationCamera();
            m_config.OnCarColorChangeEventHandle(CarColorType.YELLOW);
            // The click goes through the player with its output discarded, while Logged captures
            // the game's log.
            string log = Logged(() => Player.Execute("click BuyPaintGameObject", TextWriter.Null));

            Assert.Equal(CarColorType.YELLOW, Car.SelectedCarColor);
            Assert.False(Car.CanPurchaseColor(CarColorType.YELLOW));
            // Yellow costs 1200, leaving 1800 soft currency.
            Assert.Equal(1800u, Wallet.GetQuantityOfCurrency("Soft"));
            Assert.Contains("customization_bought car_id=0 customization_id=paint_yellow currency_type=SOFT_CURRENCY price=1200", log);

            // This leaves 100 soft currency, so black can't be bought: yellow stays selected and
            // black stays purchasable.
            Wallet.SpendOfCurrency("Soft", 1700);
            m_config.OnCarColorChangeEventHandle(CarColorType.BLACK);
            m_config.OnPurchaseColorClick();
            Assert.Equal(CarColorType.YELLOW, Car.SelectedCarColor);
            Assert.True(Car.CanPurchaseColor(CarColorType.BLACK));

            Start();
            Assert.Equal(CarColorType.YELLOW, Car.SelectedCarColor);
        }

        [Fact]
        public void LeavingWithAPreviewedPaintAsksToDiscardApplyOrPurchase()
        {
            Click("WorkshopButton");
            Click("CarColorProxy 2");

            // Leaving with an unowned paint previewed opens B22 with that paint's price. Discard
            // brings back red.
            Click("TopBackButton");
            B22_CustomizationConfirmWindowViewController confirm = Find<B22_CustomizationConfirmWindowViewController>();
            Assert.Equal(WindowId.B22_CustomizationConfirm, WindowMgr.CurrentPopup.WindowId);
            Assert.Equal("500", confirm.PurchaseButtonLabel.text);
            Click("DiscardButton");
            Assert.Null(WindowMgr.CurrentPopup);
            Assert.Equal(CarColorType.RED, Find<GarageStandCarSelector>().Paint.Id);

            Click("CarColorProxy 2");
            // Next with blue previewed leads to Purchase, which buys and applies it.
            Click("NextButton");
            Click("PurchaseButton");
            Assert.Null(WindowMgr.CurrentPopup);
            Assert.Equal(CarColorType.BLUE, Car.SelectedCarColor);

            // Red is owned, so leaving with it previewed lets Apply select it without paying.
            Click("CarColorProxy 1");
            Click("UpgradeButton");
            Click("ApplyButton");
            Assert.Equal(CarColorType.RED, Car.SelectedCarColor);

            Click("NextButton");
            Assert.Equal(WindowId.A03_ModeSelectionZones, WindowMgr.CurrentWindow.WindowId);
        }

        [Fact]
        public void BackReturnsToTheGarage()
        {
            // Back from the configuration returns to the garage window.
            Click("TopBackButton");
            Assert.Equal(WindowId.C02_Garage, WindowMgr.CurrentWindow.WindowId);
        }
    }
}
