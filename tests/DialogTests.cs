/*
 * Drives the dialog popup through the window manager with two configurations built in code and the
 * quit configuration loaded from assets. It then checks which option group is active, what its
 * labels read and what its buttons do. The constructor starts the game, so each fact runs on a
 * freshly started game with its own save folder from GameRun.
 */
using DRATAVIO.VALVAREX.UI.Windows;
using GameLibrary.Core.UI.Windows.Database;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DialogTests : GameRun
    {
        public DialogTests()
        {
            // xUnit builds a new instance for each fact, so starting here gives every fact a reset
            // player.
            Start();
        }

        [Fact]
        public void EachVariantShowsItsOptionGroupWithItsTextsAndRunsItsEvents()
        {
            DialogPopupVariant1WindowViewConfiguration one = ScriptableObject.CreateInstance<DialogPopupVariant1WindowViewConfiguration>();
            one.Title = "STR_OK_BUTTON";
            one.ButtonText = "STR_OK_BUTTON";
            int clicks = 0;
            // The two listeners add 1 and 10, so one total tells which buttons fired: one orange
            // click plus one close click gives 11.
            one.OnButtonClickEvent.AddListener(() => clicks++);
            one.OnCloseButtonClickEvent.AddListener(() => clicks += 10);

            WindowMgr.NavigateTo(WindowId.DialogPopup, one);
            DialogPopupWindowViewController dialog = Find<DialogPopupWindowViewController>();
            Assert.True(dialog.Option1GO.activeSelf);
            Assert.False(dialog.Option2GO.activeSelf);
            Assert.Equal("OK", dialog.Option1OrangeButtonLabel.text);
            Click("Option1OrangeButton");
            Click("CloseButton");
            Assert.Equal(11, clicks);

            // The second variant uses the second option group and the red title instead of the
            // first group.
            DialogPopupVariant2WindowViewConfiguration two = ScriptableObject.CreateInstance<DialogPopupVariant2WindowViewConfiguration>();
            two.IsTitleRed = true;
            two.OrangeButtonText = "STR_YES";
            two.OnOrangeButtonClickEvent.AddListener(() => clicks++);
            // The dialog is not looked up again, so the checks below read the controller found for
            // the first variant.
            WindowMgr.NavigateTo(WindowId.DialogPopup, two);
            Assert.False(dialog.Option1GO.activeSelf);
            Assert.True(dialog.Option2GO.activeSelf);
            Assert.True(dialog.TitleRedLabel.gameObject.activeSelf);
            Assert.Equal("Yes", dialog.Option2OrangeButtonLabel.text);
            Click("Option2OrangeButton");
            // Only the second variant's orange listener adds here, taking the count from 11 to 12.
            Assert.Equal(12, clicks);
        }

        [Fact]
        public void TheQuitDialogStaysOnNoAndEndsTheProgramOnYes()
        {
            WindowMgr.NavigateTo(WindowId.DialogPopup, Assets.Load<CloseAppPopupWindowViewConfiguration>("CloseAppPopupConfiguration"));
            Assert.True(Find<DialogPopupWindowViewController>().Option3GO.activeSelf);
            // The right button of the quit dialog closes the popup without setting
            // Player.IsQuitting; a second opening checks the left button.
            Click("Option3RightButton");
            Assert.Null(WindowMgr.CurrentPopup);
            Assert.False(Player.IsQuitting);

            WindowMgr.NavigateTo(WindowId.DialogPopup, Assets.Load<CloseAppPopupWindowViewConfiguration>("CloseAppPopupConfiguration"));
            Click("Option3LeftButton");
            Assert.True(Player.IsQuitting);
        }
    }
}
