namespace GALVENO.Services.Localization
{
    using IxneDor.Localization;

    /// <summary>
    /// The languages the application offers and the one in use.
    /// </summary>
    public interface ILocalizationService
    {
        LanguageInfo[] Languages { get; }

        LanguageInfo CurrentLanguage { get; }

        /// <summary>
        /// Switches to the language and announces it with LocalizationChangedEvent.
        /// </summary>
        void ChangeCurrentLanguage(LanguageInfo language);
    }
}
