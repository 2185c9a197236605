/*
 * Drives the game from the car configuration into the action level, then checks what the drive
 * shows and what the slot keeps: the start log and zone, the HUD, the pause and map popups with
 * their time scale and muting, the zone popups and the challenge toast. Drive is the shared way
 * in. Several tests call Start again partway through and then read the slot, so what they check
 * must still hold after that call.
 */
using System;
using System.IO;
using System.Linq;
using DRATAVIO.VALVAREX.Audio.ManagerAudio;
using DRATAVIO.VALVAREX.Config;
using DRATAVIO.VALVAREX.Gameplay;
using DRATAVIO.VALVAREX.Gameplay.Challenges;
using DRATAVIO.VALVAREX.Gameplay.Common;
using DRATAVIO.VALVAREX.Gameplay.Common.Enums;
using DRATAVIO.VALVAREX.Gameplay.Rewards;
using DRATAVIO.VALVAREX.SaveGame.Data;
using DRATAVIO.VALVAREX.UI.Components;
using DRATAVIO.VALVAREX.UI.Windows;
using DRATAVIO.VALVAREX.UI.Windows.Components.B38_InGameZoneLocked;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Windows.Database;
using GameLibrary.Gameplay.Challenges.Addons;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class ActionPhaseTests : GameRun
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so each test begins just after its own Start
        /// call.
        /// </summary>
        public ActionPhaseTests()
        {
            Start();
        }


        // From the car configuration's Next, picks the zone of that button and drives into the action level.
        private static C06_ActionPhaseWindowViewController Drive(string _zoneButton)
        {
            // Opening the configuration window first gives every caller the same route, whatever
            // window was showing. The cast below throws if the click did not leave the action HUD
            // as the current window, so the test fails there.
            WindowMgr.NavigateTo(WindowId.C03_CarConfig);
            Find<C03_CarConfigWindowViewController>().OnNextClickEventHandler();
            Player.Execute("click " + _zoneButton, TextWriter.Null);
            return (C06_ActionPhaseWindowViewController)WindowMgr.CurrentWindow.Controller;
        }

        [Fact]
        public void PickingAZoneSetsItLogsTheStartLoadsTheLevelAndShowsTheHUD()
        {
            // Console.Error is swapped for a string writer so that the game_start line can be
            // searched. The finally block puts it back even if Drive throws, so later tests write
            // to the real stream.
            StringWriter log = new StringWriter();
            TextWriter stderr = Console.Error;
            Console.SetError(log);
            try
            {
                Drive("SpawnHarbour");
            }
            finally
            {
                Console.SetError(stderr);
            }

            // HARBOUR is expected to log as zone_id=1, and a time scale of 1 shows that the level
            // starts unpaused.
            Assert.Contains("game_start zone_id=1 zone_name=HARBOUR", log.ToString());
            Assert.Equal(ZoneId.HARBOUR, Slot.SelectedSpawnLocation.ZoneId);
            Assert.Equal("ActionPhase", SceneManager.GetActiveScene().name);
            Assert.IsType<C06_ActionPhaseWindowViewController>(WindowMgr.CurrentWindow.Controller);
            Assert.Equal(1f, Time.timeScale);

            // After Start runs again, the slot's current zone must still be the one picked.
            Start();
            Assert.Equal(ZoneId.HARBOUR, Slot.CurrenZone);
        }

        [Fact]
        public void TheHUDShowsTheUnitsReachesTheCarAndCountsTheBoxesPickedUp()
        {
            ((VALVAREXAppConfig)GameApp.Instance.AppData).Units = VALVAREXAppConfig.DisplayUnits.MpH;
            // Units were set to MpH before driving, so the HUD built for this drive labels its
            // speed mph.
            C06_ActionPhaseWindowViewController hud = Drive("SpawnCity");
            RCC_CarControllerV3 car = Find<RCC_CarControllerV3>();
            RCC_Camera camera = Find<CarLoader>().RCCCameraTarget;
            Assert.Equal("mph", hud.SpeedUnitsLabel.text);
            Assert.Same(car, hud.DashboardInputs.carController);
            Assert.False(hud.RewardNotificationGO.activeSelf);

            Click("ChangeCameraButton");
            Click("RepairButton");
            Assert.Equal(RCC_Camera.CameraMode.FPS, camera.cameraMode);
            Assert.True(car.repairNow);

            // With one box picked up and slots still free, the count reads 1 and the label reads
            // "Boxes to open".
            Find<RewardBox>().PickUp();
            Assert.Equal("1", hud.RewardNotificationCountLabel.text);
            Assert.Equal("Boxes to open", hud.InventoryFullLabel.text);
            Assert.True(hud.YourBoxIsHereParent.activeSelf);
            // The 5.1 second wait comes before the restart. Afterwards both FTUE steps, for the
            // rewards panel and the upgrade panel, read as done.
            Player.Wait(5.1f);
            Start();
            Assert.True(Slot.FTUEData.Need2Show_B01_Rewards_Panel.ActionIsDone);
            Assert.True(Slot.FTUEData.Need2Show_C03_Upgrade_Panel.ActionIsDone);

            // The box saved is still there: three more fill the four slots, and the next one stays.
            hud = Drive("SpawnCity");
            for (int i = 0; i < 3; i++)
            {
                Find<RewardBox>().PickUp();
            }
            // The fifth box is picked up with all four slots full, so it stays active, the count
            // holds at 4 and the label switches.
            RewardBox left = Find<RewardBox>();
            left.PickUp();
            Assert.True(left.gameObject.activeSelf);
            Assert.Equal("4", hud.RewardNotificationCountLabel.text);
            Assert.Equal("Inventory full", hud.InventoryFullLabel.text);
        }

        [Fact]
        public void PausingStopsTimeMutesAndShowsTheCarItsClassAndStatBadges()
        {
            ((VALVAREXWallet)GameApp.Instance.UserMgr.GetCurrentUser.Wallet).SpendOfCurrency("Upgrade Point Brake", 10);
            // Ten brake upgrade points were spent before driving, so the pause hides the brake
            // badge and keeps the power badge.
            Drive("SpawnCity");
            Click("PauseButton");
            B04_ActionPhasePauseWindowViewController pause = Find<B04_ActionPhasePauseWindowViewController>();
            ManagerAudio audio = ManagerAudio.Instance;
            // Pausing sets the time scale to 0 and mutes both the car and the gameplay effects.
            // Continue must undo both.
            Assert.Equal(0f, Time.timeScale);
            Assert.True(audio.IsCarFxMuted && audio.IsGameplayFxMuted);
            Assert.Equal("CarVintage", pause.CarSprite.sprite.name);
            Assert.Equal("ClassClassic", pause.CarClassIcon.sprite.name);
            Assert.Equal("Level 1", pause.UpgradeablePowerLevelLabel.text);
            Assert.True(pause.UpgradeablePowerGO.activeSelf);
            Assert.False(pause.UpgradeableBrakeGO.activeSelf);

            Click("ContinueButton");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(audio.IsCarFxMuted || audio.IsGameplayFxMuted);

            Click("RewardsButton");
            Assert.Equal(WindowId.B01_Rewards, WindowMgr.CurrentPopup.WindowId);
            Assert.True(((B01_RewardsWindowViewConfiguration)WindowMgr.CurrentPopup.Controller.Configuration).RewardShowFreeRoam);

            // Back to the garage, whose level makes its sound manager again: the first one stays alone.
            Click("InputBack");
            // Back from the rewards popup returns to the pause popup, not to the HUD.
            Assert.Equal(WindowId.B04_ActionPhasePause, WindowMgr.CurrentPopup.WindowId);
            Click("GarageButton");
            Assert.Equal("Garage", SceneManager.GetActiveScene().name);
            Assert.Equal(WindowId.C01_WelcomeScreen, WindowMgr.CurrentWindow.WindowId);
            // Single throws when there is no sound manager or more than one, so this checks that
            // exactly one exists and that it is the drive's instance.
            Assert.Same(audio, UnityEngine.Object.FindObjectsOfType<ManagerAudio>().Single());

            // The pause left with the drive: the wallet no longer calls it, and a car is bought.
            Player.Wait(1f);
            Click("TapToStartButton");
            Click("PurchaseButtons[0]");
            Assert.Equal(WindowId.C04_CarPurchaseConfirmation, WindowMgr.CurrentWindow.WindowId);
        }

        [Fact]
        public void TheMapShowsTheCurrentZonePausingWhileOpen()
        {
            Drive("SpawnCanyon");
            Click("MapButton");
            B06_ActionPhaseMapWindowViewController map = Find<B06_ActionPhaseMapWindowViewController>();
            Assert.Equal("Canyon", map.AreaLabel.text);
            Assert.Equal("ZoneCanyonIcon", map.AreaIcon.sprite.name);
            Assert.Equal("ZoneCanyonMap", map.Map.sprite.name);
            // The map pauses time while it is open, and Continue closes it and restores a time
            // scale of 1.
            Assert.Equal(0f, Time.timeScale);

            Click("ContinueButton");
            Assert.Null(WindowMgr.CurrentPopup);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void TheLockedZoneListsItsRequirementsAndBothPopupsCloseThroughTheirConfiguration()
        {
            // The locked popup is opened straight from a configuration that holds the harbour
            // spawn, without driving first.
            B38_InGameZoneLockedWindowConfiguration locked = ScriptableObject.CreateInstance<B38_InGameZoneLockedWindowConfiguration>();
            locked.Location = Assets.Load<SpawnLocation>("SpawnHarbour");
            WindowMgr.NavigateTo(WindowId.B38_InGameZoneLocked, locked);
            B38_InGameZoneLockedWindowViewController popup = Find<B38_InGameZoneLockedWindowViewController>();
            // Rows come in the order they are found under RequisitesParent. Classic is met at 1/1
            // and shows its check; Electric is unmet at 0/1 and hides it.
            InGameUnlockRequirement[] rows = popup.RequisitesParent.GetComponentsInChildren<InGameUnlockRequirement>();
            Assert.Equal("Harbour", popup.ZoneNameLabel.text);
            Assert.Equal(new[] { "Classic", "Electric" }, rows.Select(r => r.lbrequeriment1Header.text));
            Assert.Equal(new[] { "1/1", "0/1" }, rows.Select(r => r.lbrequeriment1RequerimentValue.text));
            Assert.Equal(new[] { "ClassClassic", "ClassElectric" }, rows.Select(r => r.spRequeriment1Icon.sprite.name));
            Assert.Equal(new[] { true, false }, rows.Select(r => r.requeriment1Check.activeSelf));

            // Closing goes through the configuration object and must still leave no popup.
            locked.ClosePopup();
            Assert.Null(WindowMgr.CurrentPopup);

            B39_InGameInvalidVehicleWindowConfiguration invalid = ScriptableObject.CreateInstance<B39_InGameInvalidVehicleWindowConfiguration>();
            WindowMgr.NavigateTo(WindowId.B39_InGameInvalidVehicle, invalid);
            B39_InGameInvalidVehicleWindowViewController warning = Find<B39_InGameInvalidVehicleWindowViewController>();
            Assert.Equal("Warning", warning.TitleLabel.text);
            Assert.Equal("You need an off-road vehicle to drive here.", warning.MsgLabel.text);
            invalid.ClosePopup();
            Assert.Null(WindowMgr.CurrentPopup);
        }

        [Fact]
        public void TheChallengeToastShowsTheChallengeAndStartsItOnlyOnTheHUDWithNoPopup()
        {
            Drive("SpawnHarbour");
            // OnCarEnter is called directly, so the toast appears without the car moving.
            Find<ChallengeStart>().OnCarEnter();
            ChallengeToast toast = Find<ChallengeToast>();
            Assert.Equal("ClassSport", toast.RecommendedClassIcon.sprite.name);
            Assert.Equal("01:23.45", toast.RecordTimeLabel.text);
            Assert.Equal("1,500", toast.SCQuantityLabel.text);
            Assert.Equal("5", toast.HCQuantityLabel.text);
            Assert.Equal("Enter Checkpoint race", toast.EnterButtonLabel.text);

            ChallengesBackendAddon challenges = GameApp.Instance.GetAddon<ChallengesBackendAddon>(ChallengesBackendAddon.ADDON_TOKEN);
            // While the map popup is open, start does nothing and no challenge becomes current.
            Click("MapButton");
            toast.OnStartClickEventHandler();
            Assert.Null(challenges.ChallengesMgr.CurrentChallenge);

            // Back closes the map, and the toast's Enter button then starts the harbour checkpoint
            // challenge.
            WindowMgr.Back();
            Click("EnterButton");
            Assert.Equal("ChallengeHarbourCheckpoint", challenges.ChallengesMgr.CurrentChallenge.name);
        }
    }
}
