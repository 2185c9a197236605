/*
 * Checks that translation lookups use the catalog's plural forms, that a key missing from the
 * catalog comes back unchanged, and that a language without a catalog cannot be loaded. It also
 * checks that several popups open and close through the window manager. The constructor calls
 * Start, so everything the tests use is running before any test body.
 */
using DRATAVIO.VALVAREX.UI.Windows;
using GameLibrary.Core.Addons.Interfaces;
using GameLibrary.Core.App;
using GameLibrary.Core.UI.Addons;
using GameLibrary.Core.UI.Localization;
using GameLibrary.Core.UI.Localization.NGettext.Loaders;
using GameLibrary.Core.UI.Windows.Database;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TranslationTests : GameRun
    {
        private static TranslationManager Translations
        {
            // The cast assumes the addon registered under this token is a UIBackendAddon.
            get { return ((UIBackendAddon)GameApp.Instance.GetAddon<IBackendAddon>(UIBackendAddon.ADDON_TOKEN)).TranslationMgr; }
        }

        public TranslationTests()
        {
            Start();
        }

        [Fact]
        public void KeysComeFromTheCatalogWithPluralFormsAndAMissingKeyStaysAKey()
        {
            // A count of 1 selects the singular form and 5 selects the plural.
            Assert.Equal("Get 1 blueprint", Translations.GetPluralString("STR_GACHA_OBTAIN_BLUEPRINT", "STR_GACHA_OBTAIN_BLUEPRINTS", 1, 1));
            Assert.Equal("Get 5 blueprints", Translations.GetPluralString("STR_GACHA_OBTAIN_BLUEPRINT", "STR_GACHA_OBTAIN_BLUEPRINTS", 5, 5));
            // A key absent from the catalog is returned as the key itself.
            Assert.Equal("STR_NOT_IN_THE_CATALOG", Translations.GetString("STR_NOT_IN_THE_CATALOG"));
        }

        [Fact]
        public void ALanguageWithoutCatalogCannotBeLoaded()
        {
            Assert.Throws<CatalogLoadingException>(() => Translations.LoadLocale(SystemLanguage.Japanese));
        }

        [Fact]
        public void ThePlainPopupsShowTheirTranslatedTextsAndCloseWithBack()
        {
            foreach (WindowId id in new[] { WindowId.P400_Error, WindowId.P401_Error, WindowId.P402_Error, WindowId.P403_Error, WindowId.B10_NewsFeed, WindowId.B13_RateUs, WindowId.B30_CloudConflict })
            {
                WindowMgr.NavigateTo(id);
                // Each iteration checks that Back leaves no popup open, so the next id also starts
                // with none.
                Assert.Equal(id, WindowMgr.CurrentPopup.WindowId);
                WindowMgr.Back();
                Assert.Null(WindowMgr.CurrentPopup);
            }

            WindowMgr.NavigateTo(WindowId.P402_Error);
            // The label must show translated text, not a key.
            P402_ErrorWindowViewController p402 = Find<P402_ErrorWindowViewController>();
            Assert.Equal("Go to zone", p402.Go2ZoneButtonLabel.text);
        }
    }
}
