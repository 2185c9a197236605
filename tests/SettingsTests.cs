using DRATAVIO.VALVAREX.Audio.ManagerAudio;
using DRATAVIO.VALVAREX.Config;
using DRATAVIO.VALVAREX.UI.Windows;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Windows.Database;
using Xunit;

namespace Game.Tests
{
    public class SettingsTests : GameRun
    {
        [Fact]
        public void SettingsShowTheStoredValuesWriteEachChangeAndAreSavedOnClose()
        {
            Start();
            VALVAREXAppConfig config = (VALVAREXAppConfig)GameApp.Instance.AppData;
            config.FxVolume = 0.3f;

            WindowMgr.NavigateTo(WindowId.B07_Configuration);
            B07_ConfigurationWindowViewController settings = Find<B07_ConfigurationWindowViewController>();
            Assert.Equal(0.3f, settings.FxVolumeSlider.value);
            Assert.Null(Find<Cheats>());

            settings.ToggleFxVolumeHandler(0.6f);
            Assert.Equal(0.6f, config.FxVolume);
            Assert.Equal(0.6f, ManagerAudio.Instance.FxVolume);

            settings.ChangeSpeedDisplayHandler();
            Assert.Equal(VALVAREXAppConfig.DisplayUnits.MpH, config.Units);
            Assert.Equal("mph", settings.UnitsValueLabel.text);

            // The window under the popup is translated again at once.
            settings.ChangeLocaleHandler();
            Assert.Equal("Toca para continuar", Find<C01_WelcomeScreenWindowViewController>().TapToStartLabel.text);
            Assert.Equal("Ajustes", settings.PopupTitleLabel.text);

            WindowMgr.Back();
            Start();
            WindowMgr.NavigateTo(WindowId.B07_Configuration);
            settings = Find<B07_ConfigurationWindowViewController>();
            Assert.Equal(0.6f, settings.FxVolumeSlider.value);
            Assert.Equal(0.6f, ManagerAudio.Instance.FxVolume);
            Assert.Equal("Toca para continuar", Find<C01_WelcomeScreenWindowViewController>().TapToStartLabel.text);
        }
    }
}
