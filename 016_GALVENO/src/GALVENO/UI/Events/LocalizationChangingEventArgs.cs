namespace GALVENO.UI.Events
{
    using System;
    using IxneDor.Localization;

    /// <summary>
    /// The language the application is switching to.
    /// </summary>
    public class LocalizationChangingEventArgs : EventArgs
    {
        public LocalizationChangingEventArgs(LanguageInfo languageInfo)
        {
            LanguageInfo = languageInfo;
        }

        /// <summary>
        /// Gets the new language.
        /// </summary>
        public LanguageInfo LanguageInfo { get; }
    }
}
