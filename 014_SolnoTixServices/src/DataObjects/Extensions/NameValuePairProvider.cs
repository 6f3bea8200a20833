using System;
using System.Linq;
using System.Collections.Generic;
using IxneDor.Core;

namespace SolnoTix.Services.DataObjects.Extensions
{
	/// <summary>
	/// Provide access to name values pairs of environment settings
	/// </summary>
	public static class NameValuePairProvider
	{
		/// <summary>
		/// Gets pair by key
		/// </summary>
		/// <returns>Pair with the key. If pair doesn't exist returns null</returns>
		public static INameValuePair<string> Find(this IEnumerable<INameValuePair<string>> pairs, string key)
		{
			// Key lookup ignores case, so "Url" and "URL" find the same pair; when keys repeat,
			// the first match wins.
			return pairs.FirstOrDefault(p => string.Compare(p.Name, key, StringComparison.OrdinalIgnoreCase) == 0);
		}

		/// <summary>
		/// Gets value of key pair. If pair doesn't exist returns default value
		/// </summary>
		public static string GetValue(this IEnumerable<INameValuePair<string>> pairs, string key, string defaultValue = "")
		{
			var pair = Find(pairs, key);
			// An empty value counts as missing, so the default is returned even when the key is
			// present.
			if (pair != null && !string.IsNullOrEmpty(pair.Value))
				return pair.Value;

			return defaultValue;
		}

		/// <summary>
		/// Get integer value. If pair is not a integer returns default value
		/// </summary>
		public static int GetInt(this IEnumerable<INameValuePair<string>> pairs, string key, int defaultValue = 0)
		{
			var pair = Find(pairs, key);
			if (pair == null)
				return defaultValue;

			int value;
			// Parsing uses the current culture; an empty, non-numeric or out-of-range value falls
			// back to the default instead of throwing.
			if (!int.TryParse(pair.Value, out value))
				return defaultValue;

			return value;
		}

		/// <summary>
		/// Get positive integer value. If pair is not a positive integer value returns default value
		/// </summary>
		public static int GetPositiveInt(this IEnumerable<INameValuePair<string>> pairs, string key, int defaultValue = 0)
		{
			var value = GetInt(pairs, key, defaultValue);
			// Zero counts as valid here; only negative values are replaced by the default.
			if (value < 0)
				return defaultValue;

			return value;
		}

		/// <summary>
		/// Get URL from name-value pair with key. If pair doesn't exist or pair value is not uri retrun
		/// <code>null</code>
		/// </summary>
		public static string GetUrl(this IEnumerable<INameValuePair<string>> pairs, string key)
		{
			var pair = Find(pairs, key);
			if (pair == null || string.IsNullOrWhiteSpace(pair.Value))
				return null;

			if (!Uri.IsWellFormedUriString(pair.Value.Replace("}", string.Empty).Replace("{", string.Empty), UriKind.Absolute))
				return null;

			return pair.Value;
		}

		/// <summary>
		/// Gets value of type T from pair with key using converter function
		/// </summary>
		public static T? GetValue<T>(this IEnumerable<INameValuePair<string>> pairs, string key, Func<string, T> converter) where T : struct
		{
			try
			{
				var pair = Find(pairs, key);
				// "N/A" is treated as no value, and any converter exception is swallowed into
				// null, so callers cannot tell a bad value from a missing one.
				return (pair == null || string.IsNullOrEmpty(pair.Value) || pair.Value == "N/A") ? (T?)null : converter(pair.Value.Trim());
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Gets object of type T from pair with key using converter function
		/// </summary>
		public static T GetObject<T>(this IEnumerable<INameValuePair<string>> pairs, string key, Func<string, T> converter) where T : class
		{
			try
			{
				var pair = Find(pairs, key);
				// Same rules as the struct overload: missing, empty or "N/A" values and converter
				// failures all give null.
				return (pair == null || string.IsNullOrEmpty(pair.Value) || pair.Value == "N/A") ? null : converter(pair.Value.Trim());
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Gets value bool? from pair with key or null if pair doesn't exist
		/// </summary>
		public static bool? GetBool(this IEnumerable<INameValuePair<string>> pairs, string key)
		{
			// bool.Parse accepts only "true" or "false" in any case, with surrounding spaces
			// trimmed; anything else gives null.
			return GetValue(pairs, key, bool.Parse);
		}

		/// <summary>
		/// Split pair string value with ',' and convert to T using converter function
		/// <example>
		/// <para>Pair 'Key' has string value '1,2,3,4'</para>
		/// <code>pairs.GetArray("Key", int.Parse)</code>
		/// <para>Returns array</para>
		/// <code>int[] value = new [] { 1, 2, 3, 4 }</code>
		/// </example>
		/// </summary>
		public static T[] GetArray<T>(this IEnumerable<INameValuePair<string>> pairs, string key, Func<string, T> converter)
		{
			var pair = Find(pairs, key);
			if (pair == null || string.IsNullOrWhiteSpace(pair.Value))
				return new T[0];

			try
			{
				// One bad item discards the whole array; empty items such as the middle of "1,,2"
				// reach the converter as empty strings.
				return pair.Value.Split(new [] { ',' }).Select(item => converter(item.Trim())).ToArray();
			}
			catch (Exception)
			{
				return new T[0];
			}
		}

		/// <summary>
		/// Converts pair value to url info pattern
		/// </summary>
		public static TitledUrlPattern GetUrlInfoPattern(this IEnumerable<INameValuePair<string>> pairs, string key)
		{
			var value = GetValue(pairs, key);
			return !string.IsNullOrEmpty(value) ? new TitledUrlPattern(value) : null;
		}

		public static IEnumerable<TitledUrlPattern> GetUrlInfoPatterns(this INameValuePair<string>[] pairs, IEnumerable<string> keys)
		{
			var result = new List<TitledUrlPattern>();
			foreach (var key in keys)
			{
				var value = GetValue(pairs, key);
				if (string.IsNullOrEmpty(value))
					continue;

				var pattern = new TitledUrlPattern(value);
				// A pattern is kept only when its URL is absolute and it has a title; invalid
				// entries are skipped silently.
				if (!UrlInfo.IsValidUri(pattern.Url, UriKind.Absolute) || string.IsNullOrEmpty(pattern.Title))
					continue;

				// A second instance is built from the same value rather than reusing the checked
				// one.
				result.Add(new TitledUrlPattern(value));
			}
			return result;
		}
	}
}
