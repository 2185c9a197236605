/*
 * When shown with a loading configuration that holds a next-level loader, the window starts that
 * loader, and on each translation it sets its label to the translated loading text.
 */
using GameLibrary.Core.UI.Windows.ViewController;
using TMPro;

namespace DRATAVIO.VALVAREX.UI.Loading
{
    /// <summary>
    /// The game's loading window; shown with a loading configuration, it loads that next level.
    /// </summary>
    public class VALVAREXLoadingWindowViewController : LoadingWindowViewController
    {
        public TMP_Text LoadingLabel;

        protected internal override void DynamicConfigure()
        {
            base.DynamicConfigure();

            // The as-cast yields null for any other configuration type, so such a configuration,
            // or one without a loader, skips the load.
            LoadingWindowViewConfiguration cfg = Configuration as LoadingWindowViewConfiguration;
            if (cfg != null && cfg.NextLevelLoader != null)
            {
                cfg.NextLevelLoader.Load();
            }
        }

        protected internal override void OnTranslate()
        {
            base.OnTranslate();
            LoadingLabel.text = TranslationMgr.GetString("STR_LOADING");
        }
    }
}
