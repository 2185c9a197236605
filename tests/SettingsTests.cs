/*
 * Changes music volume, units and language in the settings popup and checks that a restart keeps
 * each of them.
 */
using System.IO;
using DRATAVIO.VALVAREX.Audio.ManagerAudio;
using DRATAVIO.VALVAREX.UI.Windows;
using GameLibrary.Core.UI.Windows.Database;
using StandIn;
using Xunit;

namespace Game.Tests
{
    public class SettingsTests : GameRun
    {
        /// <summary>
        /// Opens settings over the garage so the garage window sits beneath the popup and its
        /// translation can be read.
        /// </summary>
        private static B07_ConfigurationWindowViewController OpenSettings()
        {
            WindowMgr.NavigateTo(WindowId.C02_Garage);
            WindowMgr.NavigateTo(WindowId.B07_Configuration);
            return Find<B07_ConfigurationWindowViewController>();
        }

        [Fact]
        public void SettingsChangedByTheirControlsAreKeptForTheNextStart()
        {
            Start();
            B07_ConfigurationWindowViewController settings = OpenSettings();
            Assert.Null(Find<Cheats>());

            Player.Execute("slide MusicVolumeSlider 0.3", TextWriter.Null);
            Assert.Equal(0.3f, ManagerAudio.Instance.MusicVolume);
            // One tap of UnitsButton switches the units label to mph.
            Click("UnitsButton");
            Assert.Equal("mph", settings.UnitsValueLabel.text);
            // The window under the popup is translated again at once.
            Click("LanguageButton");
            Assert.Equal("Ajustes", settings.PopupTitleLabel.text);
            Assert.Equal("Siguiente", Find<C02_GarageWindowViewController>().NextButtonLabel.text);
            Click("InputBack");
            Assert.Null(WindowMgr.CurrentPopup);

            // After Start runs again, the slider, the audio manager's volume, the units label and
            // the Spanish title all come back as set.
            Start();
            settings = OpenSettings();
            Assert.Equal(0.3f, settings.MusicVolumeSlider.value);
            Assert.Equal(0.3f, ManagerAudio.Instance.MusicVolume);
            Assert.Equal("mph", settings.UnitsValueLabel.text);
            Assert.Equal("Ajustes", settings.PopupTitleLabel.text);
        }
    }
}
