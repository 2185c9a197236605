using System;
using System.Globalization;
using System.IO;
using System.Linq;
using GameLibrary.Core.UI.Localization.NGettext.Loaders;
using NGettext;
using UnityEngine;
using UnityEngine.Events;

namespace GameLibrary.Core.UI.Localization
{
    /// <summary>
    /// Translates keys through the gettext catalog of the current language
    /// (Locales/&lt;code&gt;.mo); a key missing from the catalog comes back as the key.
    /// </summary>
    public class TranslationManager
    {
        [Serializable]
        public class ChangeTranslationEvent : UnityEvent<TranslationManager>
        {
        }

        public ChangeTranslationEvent OnChangeTranlationEvent = new ChangeTranslationEvent();

        private ICatalog m_catalog;

        //-----------------------------------------------------------------------------

        public SystemLanguage Locale { get; private set; }

        //-----------------------------------------------------------------------------

        /// <summary>
        /// Switches to the catalog of that language and asks every listener to translate again.
        /// </summary>
        public void LoadLocale( SystemLanguage _language )
        {
            CultureInfo culture = CultureInfo.GetCultures(CultureTypes.NeutralCultures).FirstOrDefault(c => c.EnglishName == _language.ToString());
            if (culture == null)
            {
                throw new CatalogLoadingException("No culture for language " + _language);
            }

            string path = Path.Combine(Application.streamingAssetsPath, "Locales", culture.TwoLetterISOLanguageName + ".mo");
            try
            {
                using (FileStream stream = File.OpenRead(path))
                {
                    m_catalog = new Catalog(stream, culture);
                }
            }
            catch (Exception e)
            {
                throw new CatalogLoadingException("Cannot load catalog " + path, e);
            }

            Locale = _language;
            OnChangeTranlationEvent.Invoke(this);
        }

        /// <summary>
        /// Formats the text with the arguments; without any, the text comes back as it is.
        /// </summary>
        public string GetString( string _key, params object[] _args )
        {
            return _args.Length == 0 ? m_catalog.GetString(_key) : m_catalog.GetString(_key, _args);
        }

        public string GetPluralString( string _key, string _pluralKey, long _n, params object[] _args )
        {
            return _args.Length == 0 ? m_catalog.GetPluralString(_key, _pluralKey, _n) : m_catalog.GetPluralString(_key, _pluralKey, _n, _args);
        }
    }
}
