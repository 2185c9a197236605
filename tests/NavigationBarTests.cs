using System;
using DRATAVIO.VALVAREX.UI.Windows;
using DRATAVIO.VALVAREX.UI.Windows.Components;
using GameLibrary.Core.UI.Input.Model.Navigation;
using GameLibrary.Core.UI.Windows.Database;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class NavigationBarTests : GameRun
    {
        /// <summary>
        /// A garage screen on the VALVAREX navigation base, with one object for each connectivity.
        /// </summary>
        public class BarWindow : VALVAREXNavigationWindowViewController
        {
            private void Awake()
            {
                NavigationBarPrefab = Prefabs.Template(typeof(NavigationBar));
                WindowId = WindowId.M201_Garage;
                ActiveIfInternetGOs.Add(new GameObject("Online"));
                ActiveIfNoInternetGOs.Add(new GameObject("Offline"));
            }
        }

        [Fact]
        public void TheBarShowsTheWindowsTitleAndButtonsAndTheWindowFollowsConnectivity()
        {
            Start();
            WindowMgr.Database.Windows.Insert(0, new WindowDatabase.Entry { Id = WindowId.M201_Garage, Prefab = Prefabs.Template(typeof(BarWindow)) });
            WindowMgr.NavigateTo(WindowId.M201_Garage);

            BarWindow window = Find<BarWindow>();
            NavigationBar bar = window.GetComponentInChildren<NavigationBar>();
            Assert.Equal("Upgrade", bar.TitleLabel.text);
            Assert.True(bar.BackButton.activeSelf);
            Assert.False(bar.GarageButton.interactable);
            Assert.Same(bar.BackButton.GetComponent<GUIInputBack>(), window.InputBack);
            Assert.True(window.ActiveIfInternetGOs[0].activeSelf);
            Assert.False(window.ActiveIfNoInternetGOs[0].activeSelf);

            Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABLE", "0");
            try
            {
                Player.Wait(1.5f);
            }
            finally
            {
                Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABLE", null);
            }
            Assert.False(window.ActiveIfInternetGOs[0].activeSelf);
            Assert.True(window.ActiveIfNoInternetGOs[0].activeSelf);

            // The bar's back button goes back to the previous window.
            window.InputBack.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(WindowId.C01_WelcomeScreen, WindowMgr.CurrentWindow.WindowId);
        }
    }
}
