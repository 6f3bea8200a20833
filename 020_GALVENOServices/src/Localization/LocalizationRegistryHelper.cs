namespace GALVENO.Services.Localization
{
    using IxneDor.Interfaces.Localization;

    /// <summary>
    /// Text lookups on a localization registry's current provider.
    /// </summary>
    public static class LocalizationRegistryHelper
    {
        /// <summary>
        /// The text of the key in the current language.
        /// </summary>
        public static string GetString(ILocalizationRegistry localizationRegistry, string key)
        {
            return localizationRegistry.CurrentProvider.GetString(key, false);
        }
    }
}
