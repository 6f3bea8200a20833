using System.Globalization;

namespace IxneDor.Localization
{
    /// <summary>
    /// A language the application can be shown in, with its culture.
    /// </summary>
    public class LanguageInfo
    {
        /// <summary>
        /// Initializes the information of the language.
        /// </summary>
        public LanguageInfo(Language language)
        {
            this.Language = language;
            this.Culture = CultureInfo.GetCultureInfo((int)language);
        }

        /// <summary>
        /// Gets the language.
        /// </summary>
        public Language Language { get; }

        /// <summary>
        /// Gets the culture identifier (LCID) of the language.
        /// </summary>
        public int CultureId => (int)this.Language;

        /// <summary>
        /// Gets the culture of the language.
        /// </summary>
        public CultureInfo Culture { get; }

        /// <summary>
        /// Returns the language's own name for itself.
        /// </summary>
        public override string ToString()
        {
            return this.Culture.NativeName;
        }
    }
}
