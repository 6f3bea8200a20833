using IxneDor.Interfaces.Localization;

namespace GALVENO.Services.Localization
{
	/// <summary>
	/// Handles translation retrieval in a format-capable manner. 
	/// </summary>
	public static class LocalizationHelper
	{
		/// <summary>
		/// The getter is private, so callers can only assign the provider. Every GetString overload
		/// reads it, and each throws if it was never set.
		/// </summary>
		internal static ILocalizationProvider CurrentProvider { private get; set; }

		/// <summary>
		/// Retrieves the language pack from the current provider and format.
		/// </summary>
		/// <param name="key">Logical name which refers to localized string.</param>
		/// <param name="args">Array of values to format.</param>
		/// <returns>Localized and formatted string.</returns>
		public static string GetString(string key, params object[] args)
		{
			// A null args array is passed on to string.Format, which throws. Braces in the
			// translated text must be escaped as {{ }}, or formatting fails.
			return string.Format(CurrentProvider.GetString(key, false), args);
		}

		/// <summary>
		/// Retrieves the language pack from the current provider and format.
		/// </summary>
		/// <param name="key">Logical name which refers to localized string.</param>
		/// <param name="value">Format value.</param>
		/// <returns>Localized and formatted string.</returns>
		public static string GetString(string key, object value)
		{
			// This single-value overload avoids allocating a params array. With value 5 and text
			// "{0} items", it returns "5 items".
			return string.Format(CurrentProvider.GetString(key, false), value);
		}

		/// <summary>
		/// Retrieves the language pack from the current provider and format.
		/// </summary>
		/// <param name="key">Logical name which refers to localized string.</param>
		/// <returns>Localized and formatted string.</returns>
		public static string GetString(string key)
		{
			// No formatting is applied, so braces in the translation are returned as they are.
			return CurrentProvider.GetString(key, false);
		}
	}
}
