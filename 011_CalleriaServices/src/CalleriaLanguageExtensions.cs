/*
 * Converts the Language enum into the two forms the news service takes: a short code from a fixed
 * table, and the enum's numeric value as text. Italian is mapped to English in both.
 */
using System.Collections.Generic;
using GALVENO.Services.Localization;
using IxneDor.Localization;

namespace Calleria.Services
{
    public static class CalleriaLanguageExtensions
    {
        private static readonly Dictionary<Language, string> Codes = new Dictionary<Language, string>
        {
            { Language.Arabic, "ar" },
            { Language.ChineseSimplified, "zh" },
            { Language.English, "en" },
            { Language.German, "de" },
            { Language.Italian, "en" },
            { Language.Polish, "pl" },
            { Language.Japanese, "ja" },
        };

        /// <summary>
        /// Returns calleria format for language eg. en,ja,ar,zh etc
        /// </summary>
        public static string LanguageCode(this Language language)
        {
            // The Dictionary indexer throws KeyNotFoundException for any language missing from the
            // table.
            return Codes[language];
        }

        public static string LanguageStringId(this Language language)
        {
            if (language == Language.Italian)
                language = Language.English;
            return ((int)language).ToString();
        }
    }


   
}
