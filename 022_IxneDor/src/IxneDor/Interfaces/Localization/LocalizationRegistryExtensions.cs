namespace IxneDor.Interfaces.Localization
{
    /// <summary>
    /// Shortcuts to the texts of the current language.
    /// </summary>
    public static class LocalizationRegistryExtensions
    {
        /// <summary>
        /// Returns the text for the key in the current language, filled with the arguments when any are given.
        /// </summary>
        public static string GetString(this ILocalizationRegistry registry, string key, params object[] args)
        {
            var text = registry.CurrentProvider.GetString(key);
            return args == null || args.Length == 0 ? text : string.Format(text, args);
        }
    }
}
