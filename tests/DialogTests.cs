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
            Start();
        }

        [Fact]
        public void EachVariantShowsItsOptionGroupWithItsTextsAndRunsItsEvents()
        {
            DialogPopupVariant1WindowViewConfiguration one = ScriptableObject.CreateInstance<DialogPopupVariant1WindowViewConfiguration>();
            one.Title = "STR_OK_BUTTON";
            one.ButtonText = "STR_OK_BUTTON";
            int clicks = 0;
            one.OnButtonClickEvent.AddListener(() => clicks++);
            one.OnCloseButtonClickEvent.AddListener(() => clicks += 10);

            WindowMgr.NavigateTo(WindowId.DialogPopup, one);
            DialogPopupWindowViewController dialog = Find<DialogPopupWindowViewController>();
            Assert.True(dialog.Option1GO.activeSelf);
            Assert.False(dialog.Option2GO.activeSelf);
            Assert.Equal("OK", dialog.Option1OrangeButtonLabel.text);
            dialog.Option1ButtonClickEventHandler();
            dialog.CloseButtonClickEventHandler();
            Assert.Equal(11, clicks);

            DialogPopupVariant2WindowViewConfiguration two = ScriptableObject.CreateInstance<DialogPopupVariant2WindowViewConfiguration>();
            two.IsTitleRed = true;
            two.OrangeButtonText = "STR_YES";
            two.OnOrangeButtonClickEvent.AddListener(() => clicks++);
            WindowMgr.NavigateTo(WindowId.DialogPopup, two);
            Assert.False(dialog.Option1GO.activeSelf);
            Assert.True(dialog.Option2GO.activeSelf);
            Assert.True(dialog.TitleRedLabel.gameObject.activeSelf);
            Assert.Equal("Yes", dialog.Option2OrangeButtonLabel.text);
            dialog.Option2OrangeButtonClickEventHandler();
            Assert.Equal(12, clicks);
        }

        [Fact]
        public void TheQuitDialogEndsTheProgramOnYesAndClosesOnNo()
        {
            WindowMgr.NavigateTo(WindowId.DialogPopup, Assets.Load<CloseAppPopupWindowViewConfiguration>("CloseAppPopupConfiguration"));
            DialogPopupWindowViewController dialog = Find<DialogPopupWindowViewController>();
            Assert.True(dialog.Option3GO.activeSelf);

            dialog.Option3RightButtonClickEventHandler();
            Assert.Null(WindowMgr.CurrentPopup);
            Assert.False(Player.IsQuitting);

            WindowMgr.NavigateTo(WindowId.DialogPopup, Assets.Load<CloseAppPopupWindowViewConfiguration>("CloseAppPopupConfiguration"));
            dialog.Option3LeftButtonClickEventHandler();
            Assert.True(Player.IsQuitting);
        }
    }
}
