using System;
using System.IO;
using DRATAVIO.VALVAREX.GarageCameraSystem;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.SaveGame.Data;
using DRATAVIO.VALVAREX.UI.Windows;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Windows.Database;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GarageTests : GameRun
    {
        private C02_GarageWindowViewController m_garage;

        public GarageTests()
        {
            Start();
            WindowMgr.NavigateTo(WindowId.C02_Garage);
            m_garage = Find<C02_GarageWindowViewController>();
        }



        [Fact]
        public void BrowsingFollowsTheTweakOrderWrapsAndShowsTheSelectedCar()
        {
            // A new user's first visit starts on the second car, which its blueprints can buy.
            Assert.Equal("Buggy", m_garage.carNameLabel.text);
            Assert.True(m_garage.CarList.CanPurchaseSecondCarParent.activeSelf);
            Assert.Equal("1/4", m_garage.CountLabel.text);

            m_garage.OnClickCarRightButtonClick();
            m_garage.OnClickCarRightButtonClick();
            Assert.Equal("Truck", m_garage.carNameLabel.text);
            Assert.Equal("Off-road", m_garage.PurchaseWithBlueprintButtonClassLabel.text);
            Assert.Equal("Built for dirt, mud and rough terrain.", m_garage.CarInfoPanelController.textInfo.text);

            m_garage.OnClickCarRightButtonClick();
            Assert.Equal("Vintage", m_garage.carNameLabel.text);
            m_garage.OnClickCarLeftButtonClick();
            Assert.Equal("Truck", m_garage.carNameLabel.text);
        }

        [Fact]
        public void ALockedCarShowsItsPricesAndAnOwnedOneIsSavedAsCurrent()
        {
            m_garage.OnClickCarRightButtonClick();
            m_garage.OnClickCarRightButtonClick();
            Assert.False(m_garage.NextButton.interactable);
            Assert.True(m_garage.carLockedObject.activeSelf);
            Assert.Equal("0/30", m_garage.PurchaseButtons[0].PriceLabel.text);
            Assert.Equal("8,000", m_garage.PurchaseButtons[1].PriceLabel.text);
            Assert.Equal("120", m_garage.PurchaseButtons[2].PriceLabel.text);

            m_garage.OnClickCarRightButtonClick();
            Assert.True(m_garage.NextButton.interactable);
            Assert.False(m_garage.carLockedObject.activeSelf);
            Assert.False(m_garage.PurchaseButtons[0].gameObject.activeSelf);

            Start();
            Assert.Equal(CarType.VINTAGE, Slot.SelectedCarType);
        }

        [Fact]
        public void BuyingTakesThePriceMakesTheCarOwnedLogsAndSavesOnlyWhenAffordable()
        {
            StringWriter log = new StringWriter();
            TextWriter stderr = Console.Error;
            Console.SetError(log);
            try
            {
                Player.Execute("click PurchaseButtons[0]", TextWriter.Null);
            }
            finally
            {
                Console.SetError(stderr);
            }

            Assert.True(Slot.GetCarData(CarType.BUGGY).Owned.StoredValue);
            Assert.Equal(0u, Wallet.GetQuantityOfCurrency(VALVAREXWallet.GetBlueprintCurrencyName(CarType.BUGGY)));
            Assert.Equal("2/4", m_garage.CountLabel.text);
            Assert.Contains("car_bought car_id=1 car_name=BUGGY class=1 currency=Blueprint quantity=10/10", log.ToString());

            // The coupe costs more hard currency than the user has.
            m_garage.OnClickCarRightButtonClick();
            m_garage.PurchaseButtons[2].OnClick();
            Assert.False(Slot.GetCarData(CarType.COUPE).Owned.StoredValue);
            Assert.Equal(20u, Wallet.GetQuantityOfCurrency("Hard"));

            Start();
            Assert.True(Slot.GetCarData(CarType.BUGGY).Owned.StoredValue);
        }

        [Fact]
        public void TheSecondCarHintIsDiscardedOnceTheCarIsOwned()
        {
            m_garage.PurchaseButtons[0].OnClick();
            WindowMgr.NavigateTo(WindowId.C04_CarPurchaseConfirmation);
            WindowMgr.Back();

            Assert.True(Slot.FTUEData.Need2Show_B02_CanPurchaseSecondCar_ScrollArrow.ActionIsDone);
            Assert.False(m_garage.CarList.CanPurchaseSecondCarParent.activeSelf);
        }

        [Fact]
        public void ThePurchaseConfirmationShowsTheCarAndItsReturnButton()
        {
            C04_CarPurchaseConfirmationWindowConfiguration config = ScriptableObject.CreateInstance<C04_CarPurchaseConfirmationWindowConfiguration>();
            config.WindowToExit = WindowId.C02_Garage;
            WindowMgr.NavigateTo(WindowId.C04_CarPurchaseConfirmation, config);
            C04_CarPurchaseConfirmationWindowViewController confirmation = Find<C04_CarPurchaseConfirmationWindowViewController>();
            Assert.Equal("Buggy", confirmation.carNameLabel.text);
            Assert.True(confirmation.Return2GarageButton.gameObject.activeSelf);
            Assert.Equal(Find<GarageCameraManager>().OrbitCamera, Find<GarageCameraManager>().ActiveCamera);

            Player.Execute("click WindowNav", TextWriter.Null);
            Assert.Equal(WindowId.C02_Garage, WindowMgr.CurrentWindow.WindowId);

            WindowMgr.NavigateTo(WindowId.C04_CarPurchaseConfirmation);
            Assert.False(confirmation.Return2GarageButton.gameObject.activeSelf);
            Player.Wait(5.1f);
            Assert.True(confirmation.Return2GarageButton.gameObject.activeSelf);
        }
    }
}
