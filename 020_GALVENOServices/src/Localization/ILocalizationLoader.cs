namespace GALVENO.Services.Localization
{
    using System.Collections.Generic;

    /// <summary>
    /// Reads a part's translated texts.
    /// </summary>
    public interface ILocalizationLoader
    {
        /// <summary>
        /// For each language id (as the source names it), the texts by key.
        /// </summary>
        IDictionary<string, IDictionary<string, string>> Load();
    }
}
