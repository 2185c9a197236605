/*
 * Checks the C02 garage reached by TapToStartButton from the start screen: browsing order and
 * wrap-around, locked and owned states, buying through the C04 confirmation, and what the save
 * keeps. The constructor starts the game and opens the garage, so each fact begins on C02 with
 * m_garage set. A fact that restarts must tap again and find the controller again, because the old
 * one belongs to the game that was torn down.
 */
using System.Linq;
using DRATAVIO.VALVAREX.GarageCameraSystem;
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.SaveGame.Data;
using DRATAVIO.VALVAREX.UI.Windows;
using GameLibrary.Core.UI.Windows.Database;
using StandIn;
using Xunit;

namespace Game.Tests
{
    public class GarageTests : GameRun
    {
        /// <summary>
        /// Set in the constructor, and replaced by any fact that restarts the game and opens the
        /// garage again.
        /// </summary>
        private C02_GarageWindowViewController m_garage;

        public GarageTests()
        {
            Start();
            Click("TapToStartButton");
            m_garage = Find<C02_GarageWindowViewController>();
        }



        [Fact]
        public void BrowsingFollowsTheTweakOrderWrapsAndShowsTheSelectedCar()
        {
            // A new user's first visit starts on the second car, which its blueprints can buy.
            Assert.Equal(WindowId.C02_Garage, WindowMgr.CurrentWindow.WindowId);
            Assert.Equal("Buggy", m_garage.carNameLabel.text);
            Assert.True(m_garage.CanPurchaseSecondCarLabel.gameObject.activeInHierarchy);
            // CountLabel reads owned/total: with only Vintage owned it shows "1/4", and buying the
            // Buggy makes it "2/4".
            Assert.Equal("1/4", m_garage.CountLabel.text);

            // Two right clicks from Buggy pass one car and reach Truck. A third click wraps past
            // the end to Vintage, and a left click steps back to Truck.
            Click("CarRightButton");
            Click("CarRightButton");
            Assert.Equal("Truck", m_garage.carNameLabel.text);
            Assert.Equal("Off-road", m_garage.PurchaseWithBlueprintButtonClassLabel.text);
            Assert.Equal("Built for dirt, mud and rough terrain.", m_garage.CarInfoPanelController.textInfo.text);

            Click("CarRightButton");
            Assert.Equal("Vintage", m_garage.carNameLabel.text);
            Click("CarLeftButton");
            Assert.Equal("Truck", m_garage.carNameLabel.text);
        }

        [Fact]
        public void ALockedCarShowsItsPricesAndAnOwnedOneIsSavedAsCurrent()
        {
            Click("CarRightButton");
            Click("CarRightButton");
            // A locked car disables NextButton and shows three prices: blueprints as held/needed,
            // soft currency formatted with a group separator, and hard currency.
            Assert.False(m_garage.NextButton.interactable);
            Assert.True(m_garage.carLockedObject.activeSelf);
            Assert.Equal("0/30", m_garage.PurchaseButtons[0].PriceLabel.text);
            Assert.Equal("8,000", m_garage.PurchaseButtons[1].PriceLabel.text);
            Assert.Equal("120", m_garage.PurchaseButtons[2].PriceLabel.text);

            // Browsing onto the owned Vintage enables NextButton and hides the purchase buttons.
            // The restart shows that landing on it saved it as the selected car.
            Click("CarRightButton");
            Assert.True(m_garage.NextButton.interactable);
            Assert.False(m_garage.carLockedObject.activeSelf);
            Assert.False(m_garage.PurchaseButtons[0].gameObject.activeSelf);

            Start();
            Assert.Equal(CarType.VINTAGE, Slot.SelectedCarType);
        }

        [Fact]
        public void ACarTheGarageLacksIsLeftOutAndBrowsingFromItWrapsToTheLast()
        {
            // The tweaks order lists the vintage, the saved car, which the garage's cars lack here.
            Start();
            AvailableCars cars = Assets.Load<AvailableCars>("AvailableCars");
            cars.Cars = cars.Cars.Where(c => c.CarType != CarType.VINTAGE).ToArray();
            Slot.GetCarData(CarType.BUGGY).Owned.StoredValue = true;
            Click("TapToStartButton");
            m_garage = Find<C02_GarageWindowViewController>();
            // Three of the four cars are left once Vintage is removed from the asset.
            Assert.Equal(3, m_garage.CarList.GetAllItems.Length);

            // Left from where the garage opens lands on Truck, the last remaining car. Right from
            // Truck wraps round to Buggy, the first.
            Click("CarLeftButton");
            Assert.Equal("Truck", m_garage.carNameLabel.text);
            Click("CarRightButton");
            Assert.Equal("Buggy", m_garage.carNameLabel.text);
        }

        [Fact]
        public void BuyingShowsTheConfirmationThenTheCarOwnedAndSavesOnlyWhenAffordable()
        {
            // Stderr is captured around the purchase so the analytics line can be checked. The
            // purchase spends all 10 Buggy blueprints.
            string log = Logged(() => Click("PurchaseButtons[0]"));
            Assert.Equal(WindowId.C04_CarPurchaseConfirmation, WindowMgr.CurrentWindow.WindowId);
            Assert.Equal("Buggy", Find<C04_CarPurchaseConfirmationWindowViewController>().carNameLabel.text);
            // The confirmation window also switches the garage camera to the orbit camera.
            Assert.Equal(Find<GarageCameraManager>().OrbitCamera, Find<GarageCameraManager>().ActiveCamera);
            Assert.Contains("car_bought car_id=1 car_name=BUGGY class=1 currency=Blueprint quantity=10/10", log);
            Assert.Equal(0u, Wallet.GetQuantityOfCurrency(VALVAREXWallet.GetBlueprintCurrencyName(CarType.BUGGY)));

            // Back on C02, the Buggy is owned, the count reads 2/4, and the FTUE step for buying a
            // second car is marked done, which hides its label.
            Click("WindowNav");
            Assert.Equal(WindowId.C02_Garage, WindowMgr.CurrentWindow.WindowId);
            Assert.True(m_garage.NextButton.interactable);
            Assert.False(m_garage.PurchaseButtons[0].gameObject.activeSelf);
            Assert.Equal("2/4", m_garage.CountLabel.text);
            Assert.True(Slot.FTUEData.Need2Show_B02_CanPurchaseSecondCar_ScrollArrow.ActionIsDone);
            Assert.False(m_garage.CanPurchaseSecondCarLabel.gameObject.activeInHierarchy);

            // The coupe costs more hard currency than the user has.
            Click("CarRightButton");
            // The failed purchase leaves the coupe unowned and the new user's 20 hard currency
            // untouched.
            Click("PurchaseButtons[2]");
            Assert.False(Slot.GetCarData(CarType.COUPE).Owned.StoredValue);
            Assert.Equal(20u, Wallet.GetQuantityOfCurrency("Hard"));

            // The save keeps both cars as they were, whichever is the current one.
            Start();
            Assert.True(Slot.GetCarData(CarType.VINTAGE).Owned.StoredValue);
            Assert.True(Slot.GetCarData(CarType.BUGGY).Owned.StoredValue);
            // A bought car is saved with only blue among its owned colours.
            Assert.Equal(new[] { CarColorType.BLUE }, Slot.GetCarData(CarType.BUGGY).OwnedColors);
        }
    }
}
