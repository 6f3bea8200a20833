using System.Drawing;
using System.Globalization;
using IxneDor.Localization;

namespace IxneDor.Interfaces.Localization
{
    /// <summary>
    /// Gives the translated texts of one language.
    /// </summary>
    public interface ILocalizationProvider
    {
        /// <summary>
        /// Gets the language of this provider.
        /// </summary>
        Language Language { get; }

        /// <summary>
        /// Gets the culture of this provider.
        /// </summary>
        CultureInfo Culture { get; }

        /// <summary>
        /// Gets the culture identifier (LCID) of this provider.
        /// </summary>
        int CultureId { get; }

        /// <summary>
        /// Gets the string format for drawing text in this language (right to left where the language reads so).
        /// </summary>
        StringFormat StringFormat { get; }

        /// <summary>
        /// Returns the text for the key.
        /// </summary>
        string GetString(string key);

        /// <summary>
        /// Returns the text for the key; when the key is unknown, null if <paramref name="nullIfMissing"/> is set.
        /// </summary>
        string GetString(string key, bool nullIfMissing);

        /// <summary>
        /// Marks the text to be shown left to right inside text of this language.
        /// </summary>
        string GetLtrMarkedString(string text);
    }
}
