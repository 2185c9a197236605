/*
 * Exercises the garage windows opened straight through WindowMgr: the M200 car picker, M201
 * upgrade rows with the M210 confirmation popup, the M202 paint workshop and the M250 showcase.
 * Buttons are clicked by name. Several facts call Start again midway to restart on the same save
 * and check that a selection, upgrade level or paint was kept. The expected values follow from a
 * new user's save: Vintage owned and selected, red paint, 3000 soft currency and 10 Buggy
 * blueprints.
 */
using System.IO;
using System.Linq;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.SaveGame.Data;
using DRATAVIO.VALVAREX.UI.Windows;
using DRATAVIO.VALVAREX.UI.Windows.Components;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Windows.Database;
using StandIn;
using Xunit;

namespace Game.Tests
{
    public class GarageScreensTests : GameRun
    {
        public GarageScreensTests()
        {
            Start();
        }



        [Fact]
        public void M200SelectsOwnedCarsBuysLockedOnesAndLeadsToTheWorkshopAndTheUpgrades()
        {
            WindowMgr.NavigateTo(WindowId.M200_Garage);
            M200_GarageWindowViewController garage = Find<M200_GarageWindowViewController>();

            // A new user's first visit shows the second car, locked, with its prices.
            Assert.Equal("Buggy", garage.CarNameLabel.text);
            // The price reads held/needed: the new user's 10 Buggy blueprints already meet the 10
            // required, so the slider is full at 10.
            Assert.True(garage.NotOwnedParent.activeSelf);
            Assert.Equal("10/10", garage.PurchaseButtons[0].PriceLabel.text);
            Assert.Equal(10f, garage.PurchaseButtons[0].Slider.value);
            Wallet.EarnOfCurrency(VALVAREXWallet.GetBlueprintCurrencyName(CarType.BUGGY), 1);
            // The colour is read after the wallet change with no click in between, so the button
            // follows the wallet on its own.
            Assert.Equal(garage.PurchaseButtons[0].FullFilledColor, garage.PurchaseButtons[0].SliderColor.color);

            // The CarInfoProxy numbers used here are 1 Vintage, 2 Buggy and 4 Truck. An owned car
            // shows no purchase button.
            Click("CarInfoProxy 1");
            Assert.Equal("Vintage", garage.CarNameLabel.text);
            Assert.True(garage.OwnedCarParent.activeSelf);
            Assert.False(garage.PurchaseButtons[0].gameObject.activeInHierarchy);

            Click("CarInfoProxy 2");
            // Buying with blueprints marks the Buggy owned and moves on to M250, which shows the
            // car just bought.
            Click("PurchaseButtons[0]");
            Assert.True(Slot.GetCarData(CarType.BUGGY).Owned.StoredValue);
            Assert.Equal(WindowId.M250_Garage, WindowMgr.CurrentWindow.WindowId);
            Assert.Equal("Buggy", Find<M250_GarageWindowViewController>().carNameLabel.text);

            Player.Wait(5f);
            Click("WindowNav");
            Click("CustomizeButton");
            Assert.Equal(WindowId.M202_Garage, WindowMgr.CurrentWindow.WindowId);
            Click("BackButton");
            Click("UpgradeButton");
            Assert.Equal(WindowId.M201_Garage, WindowMgr.CurrentWindow.WindowId);

            // After the restart the bought Buggy is still the selected car, so the purchase also
            // saved the selection.
            Start();
            Assert.Equal(CarType.BUGGY, Slot.SelectedCarType);
        }

        [Fact]
        public void M201ListsAStatARowAndM210BuysTheUpgrade()
        {
            // The second brake level needs the first power level, which M210 names; the row's
            // listener goes with the closed screen.
            Slot.CurrentCarData.BrakeUpgradeLevel.StoredValue = 1;
            // UpgradeButton here opens M210 naming the prerequisite stat, Power. InputBack and
            // BackButton then close it and the screen before M201 is opened again.
            WindowMgr.NavigateTo(WindowId.M201_Garage);
            Click("UpgradeButton");
            Assert.Equal("Power", Find<UpgradePreRequisiteItem>().StatNameLabel.text);
            Click("InputBack");
            Click("BackButton");
            WindowMgr.NavigateTo(WindowId.M201_Garage);
            // The rows are fetched again from the new screen, in the order Power, Brake, Handling.
            UpgradeableStat[] rows = Find<M201_GarageWindowViewController>().GetComponentsInChildren<UpgradeableStat>();
            Assert.Equal(new[] { UpgradeType.POWER, UpgradeType.BRAKE, UpgradeType.HANDLING }, rows.Select(r => r.UpgradeType));
            UpgradeableStat power = rows[0];
            // The header shows the stored level plus one: stored 0 reads "1" here, and after the
            // purchase stored 1 reads "2".
            Assert.Equal("1", power.HeaderCurrentLevelLabel.text);
            Assert.True(power.CanUpgradeButton.activeSelf);

            // Calling the handler directly opens M210 as a popup for the next power level, 2. It
            // costs 500 soft, and the requisite counter reads 5/5.
            power.OnShowUpgradeClickHandler();
            M210_GarageWindowViewController confirm = Find<M210_GarageWindowViewController>();
            Assert.Equal(WindowId.M210_Garage, WindowMgr.CurrentPopup.WindowId);
            Assert.Equal("2", confirm.LevelValue.text);
            Assert.Equal("500", confirm.RequisitesPurchaseButtonLabel.text);
            Assert.Equal("5/5", confirm.GetComponentInChildren<UpgradeRequisiteItem>().CounterLabel.text);

            // The purchase closes the popup and raises SpeedUpdadeLevel to 1. Soft currency goes
            // from 3000 to 2500, and the row's header updates in place.
            Player.Execute("click RequisitesPurchaseButton", TextWriter.Null);
            Assert.Null(WindowMgr.CurrentPopup);
            Assert.Equal(1, Slot.CurrentCarData.SpeedUpdadeLevel.StoredValue);
            Assert.Equal(2500u, Wallet.GetQuantityOfCurrency("Soft"));
            Assert.Equal("2", power.HeaderCurrentLevelLabel.text);

            // At the last level, the third, the row shows only its max label, after a restart too.
            Wallet.EarnOfCurrency("Upgrade Point Power", 20);
            Wallet.EarnOfCurrency(VALVAREXWallet.GetBlueprintCurrencyName(CarType.VINTAGE), 2);
            // Each round clicks the row's upgrade button and then the popup's purchase button. The
            // two rounds raise the stored level from 1 to 3 and take soft currency from 2500 to 0.
            for (int i = 0; i < 2; i++)
            {
                Click("CanUpgradeButton");
                Click("RequisitesPurchaseButton");
            }
            Assert.Equal(3, Slot.CurrentCarData.SpeedUpdadeLevel.StoredValue);
            Assert.Equal(0u, Wallet.GetQuantityOfCurrency("Soft"));
            Assert.True(power.GroupMaxGo.activeSelf);
            Assert.False(power.CanUpgradeButton.activeInHierarchy || power.UpgradeButton.activeInHierarchy);

            // The max state is rebuilt from the save after the restart. GetComponentInChildren
            // takes the first row, which is Power.
            Start();
            WindowMgr.NavigateTo(WindowId.M201_Garage);
            power = Find<M201_GarageWindowViewController>().GetComponentInChildren<UpgradeableStat>();
            Assert.True(power.GroupMaxGo.activeSelf);
            Assert.False(power.CanUpgradeButton.activeInHierarchy);
        }

        [Fact]
        public void M202AppliesOwnedPaintsBuysOthersAndCancelsBackToTheSavedPaint()
        {
            WindowMgr.NavigateTo(WindowId.M202_Garage);
            M202_GarageWindowViewController workshop = Find<M202_GarageWindowViewController>();
            // The saved paint is already owned, so the workshop shows no purchase button.
            Assert.False(workshop.PurchaseButton.gameObject.activeSelf);

            Click("CarColorProxy 2");
            Assert.True(workshop.PurchaseButton.gameObject.activeSelf);
            Assert.Equal("500", workshop.PurchaseButtonLabel.text);
            // Cancelling a previewed paint that is not owned leaves the saved red paint selected.
            Click("CancelButton");
            Assert.Equal(CarColorType.RED, Slot.CurrentCarData.SelectedCarColor);

            Click("CarColorProxy 2");
            Click("PurchaseButton");
            // Buying the blue paint applies it at once, and soft currency goes from 3000 to 2500.
            Assert.Equal(CarColorType.BLUE, Slot.CurrentCarData.SelectedCarColor);
            Assert.Equal(2500u, Wallet.GetQuantityOfCurrency("Soft"));

            // Clicking the owned red paint applies and saves it with no purchase, so red is still
            // selected after the restart.
            Click("CarColorProxy 1");
            Start();
            Assert.Equal(CarColorType.RED, Slot.CurrentCarData.SelectedCarColor);
        }

        [Fact]
        public void M250ShowsTheCarAndReturnsToItsExitWindowWithTheCar()
        {
            WindowMgr.NavigateTo(WindowId.M200_Garage);
            Click("CarInfoProxy 4");
            // The free view opens M250 for the car picked in M200 and shows its return button.
            Click("FreeViewButton");
            M250_GarageWindowViewController showcase = Find<M250_GarageWindowViewController>();
            Assert.Equal("Truck", showcase.carNameLabel.text);
            Assert.True(showcase.Return2GarageButton.gameObject.activeSelf);

            // WindowNav returns to the window M250 was opened from, and that window still shows
            // the car M250 showed.
            Click("WindowNav");
            Assert.Equal(WindowId.M200_Garage, WindowMgr.CurrentWindow.WindowId);
            Assert.Equal("Truck", Find<M200_GarageWindowViewController>().CarNameLabel.text);

            // From the workshop, the free view returns to it, and its Back then reaches M200.
            Click("CarInfoProxy 1");
            Click("CustomizeButton");
            Click("FreeViewButton");
            Click("WindowNav");
            Assert.Equal(WindowId.M202_Garage, WindowMgr.CurrentWindow.WindowId);
            Click("BackButton");
            Assert.Equal(WindowId.M200_Garage, WindowMgr.CurrentWindow.WindowId);

            // After a purchase shown in M250, the car the player then picks stays chosen.
            Click("CarInfoProxy 2");
            Click("PurchaseButtons[0]");
            Player.Wait(5f);
            Click("WindowNav");
            Click("CarInfoProxy 1");
            Click("UpgradeButton");
            Click("BackButton");
            Assert.Equal("Vintage", Find<M200_GarageWindowViewController>().CarNameLabel.text);
            Assert.Equal(CarType.VINTAGE, Slot.SelectedCarType);
        }
    }
}
