namespace IxneDor.Interfaces.Localization
{
    /// <summary>
    /// Holds the localization provider of the language the user has chosen.
    /// </summary>
    public interface ILocalizationRegistry
    {
        /// <summary>
        /// Gets the provider of the current language.
        /// </summary>
        ILocalizationProvider CurrentProvider { get; }
    }
}
