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
        public void M200SelectsOwnedCarsBuysLockedOnesAndFallsBackToTheSavedCar()
        {
            WindowMgr.NavigateTo(WindowId.M200_Garage);
            M200_GarageWindowViewController garage = Find<M200_GarageWindowViewController>();

            // A new user's first visit shows the second car, locked, with its prices.
            Assert.Equal("Buggy", garage.CarNameLabel.text);
            Assert.True(garage.NotOwnedParent.activeSelf);
            Assert.Equal("10/10", garage.PurchaseButtons[0].PriceLabel.text);
            Assert.Equal(10f, garage.PurchaseButtons[0].Slider.value);

            garage.CheckAndResetCar();
            Assert.Equal("Vintage", garage.CarNameLabel.text);
            Assert.True(garage.OwnedCarParent.activeSelf);

            garage.CarList.SelectCar(CarType.BUGGY);
            garage.PurchaseButtons[0].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Assert.True(Slot.GetCarData(CarType.BUGGY).Owned.StoredValue);
            Assert.Equal(WindowId.M250_Garage, WindowMgr.CurrentWindow.WindowId);
            Assert.Equal("Buggy", Find<M250_GarageWindowViewController>().carNameLabel.text);

            Start();
            Assert.Equal(CarType.BUGGY, Slot.SelectedCarType);
        }

        [Fact]
        public void M201ListsAStatARowAndM210BuysTheUpgrade()
        {
            WindowMgr.NavigateTo(WindowId.M201_Garage);
            UpgradeableStat[] rows = Find<M201_GarageWindowViewController>().GetComponentsInChildren<UpgradeableStat>();
            Assert.Equal(new[] { UpgradeType.POWER, UpgradeType.BRAKE, UpgradeType.HANDLING }, rows.Select(r => r.UpgradeType));
            UpgradeableStat power = rows[0];
            Assert.Equal("1", power.HeaderCurrentLevelLabel.text);
            Assert.True(power.CanUpgradeButton.activeSelf);

            power.OnShowUpgradeClickHandler();
            M210_GarageWindowViewController confirm = Find<M210_GarageWindowViewController>();
            Assert.Equal(WindowId.M210_Garage, WindowMgr.CurrentPopup.WindowId);
            Assert.Equal("2", confirm.LevelValue.text);
            Assert.Equal("500", confirm.RequisitesPurchaseButtonLabel.text);
            Assert.Equal("5/5", confirm.GetComponentInChildren<UpgradeRequisiteItem>().CounterLabel.text);

            Player.Execute("click RequisitesPurchaseButton", TextWriter.Null);
            Assert.Null(WindowMgr.CurrentPopup);
            Assert.Equal(1, Slot.CurrentCarData.SpeedUpdadeLevel.StoredValue);
            Assert.Equal(2500u, Wallet.GetQuantityOfCurrency("Soft"));
            Assert.Equal("2", power.HeaderCurrentLevelLabel.text);
        }

        [Fact]
        public void M202AppliesOwnedPaintsBuysOthersAndCancelsBackToTheSavedPaint()
        {
            WindowMgr.NavigateTo(WindowId.M202_Garage);
            M202_GarageWindowViewController workshop = Find<M202_GarageWindowViewController>();
            Assert.False(workshop.PurchaseButton.gameObject.activeSelf);

            workshop.CarColorList.GetAllItems.First(i => i.Item.Id == CarColorType.BLUE).Select();
            Assert.True(workshop.PurchaseButton.gameObject.activeSelf);
            Assert.Equal("500", workshop.PurchaseButtonLabel.text);
            workshop.OnCancelClickEventHandler();
            Assert.Equal(CarColorType.RED, Slot.CurrentCarData.SelectedCarColor);

            workshop.CarColorList.GetAllItems.First(i => i.Item.Id == CarColorType.BLUE).Select();
            workshop.OnPurchaseColorClickEventHandler();
            Assert.Equal(CarColorType.BLUE, Slot.CurrentCarData.SelectedCarColor);
            Assert.Equal(2500u, Wallet.GetQuantityOfCurrency("Soft"));

            workshop.CarColorList.GetAllItems.First(i => i.Item.Id == CarColorType.RED).Select();
            Start();
            Assert.Equal(CarColorType.RED, Slot.CurrentCarData.SelectedCarColor);
        }

        [Fact]
        public void M250ShowsTheCarAndReturnsToItsExitWindowWithTheCar()
        {
            M250_GarageWindowConfiguration config = Assets.Load<M250_GarageWindowConfiguration>("M250FreeViewConfiguration");
            config.SelectedCar = CarType.TRUCK;
            WindowMgr.NavigateTo(WindowId.M250_Garage, config);
            M250_GarageWindowViewController showcase = Find<M250_GarageWindowViewController>();
            Assert.Equal("Truck", showcase.carNameLabel.text);
            Assert.True(showcase.Return2GarageButton.gameObject.activeSelf);

            Player.Execute("click WindowNav", TextWriter.Null);
            Assert.Equal(WindowId.M200_Garage, WindowMgr.CurrentWindow.WindowId);
            Assert.Equal("Truck", Find<M200_GarageWindowViewController>().CarNameLabel.text);
        }
    }
}
