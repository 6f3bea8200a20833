/*
 * Looks up entries in a sequence of string name/value pairs by name, ignoring case, and turns the
 * found value into a typed result. Every reader goes through Find, which takes the first match, so
 * when names repeat the later entries are never seen. Each reader falls back to a default, null or
 * an empty array when the name is missing or the value is empty or fails to convert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Core;

namespace SolnoTix.Services.DataObjects.Extensions
{
    /// <summary>Extensions for name/value collection.</summary>
    public static class NameValuePairSearcher
    {
        /// <summary>Find INameValuePair by key.</summary>
        /// <param name="pairs">Collection of INameValuePair.</param>
        /// <param name="key">Key.</param>
        /// <returns>Found INameValuePair or NULL.</returns>
        public static INameValuePair<string> Find(this IEnumerable<INameValuePair<string>> pairs, string key)
        {
            // Ordinal, case-insensitive match, so a key "url" finds a pair named "URL"; returns
            // the first match, or null when none matches.
            return pairs.FirstOrDefault(p => string.Compare(p.Name, key, StringComparison.OrdinalIgnoreCase) == 0);
        }

        /// <summary>
        /// Find INameValuePair by key and return Value. If not found returns defaultValue.
        /// </summary>
        /// <param name="pairs">Collection of INameValuePair.</param>
        /// <param name="key">Key.</param>
        /// <param name="defaultValue">Default value.</param>
        public static string GetValue(this IEnumerable<INameValuePair<string>> pairs, string key, string defaultValue = "")
        {
            var pair = NameValuePairSearcher.Find(pairs, key);
            // A pair that exists with a null or empty value counts as missing, so defaultValue is
            // returned.
            if (pair != null && !string.IsNullOrEmpty(pair.Value))
            {
                return pair.Value;
            }
            return defaultValue;
        }

        /// <summary>
        /// Find INameValuePair by key and return Value as integer. If not found returns defaultValue.
        /// </summary>
        /// <param name="pairs">Collection of INameValuePair.</param>
        /// <param name="key">Key.</param>
        /// <param name="defaultValue">Default value.</param>
        public static int GetInt(this IEnumerable<INameValuePair<string>> pairs, string key, int defaultValue = 0)
        {
            var pair = NameValuePairSearcher.Find(pairs, key);
            if (pair == null) return defaultValue;
            int result;
            // An empty or non-numeric value simply fails TryParse, so "12a" and "" both give
            // defaultValue.
            if (!int.TryParse(pair.Value, out result))
                return defaultValue;
            return result;
        }

        public static string GetUrl(this IEnumerable<INameValuePair<string>> pairs, string key)
        {
            var pair = NameValuePairSearcher.Find(pairs, key);
            // Missing, null, empty or whitespace-only values all give null.
            if (pair == null || string.IsNullOrWhiteSpace(pair.Value)) return null;

            // Braces are stripped only for the well-formedness check, so a value carrying
            // {placeholders} is judged without them.
            var value = pair.Value.Replace("}", string.Empty).Replace("{", string.Empty);
            // The original value, braces included, is returned rather than the stripped copy; a
            // relative URL gives null because an absolute one is required.
            return Uri.IsWellFormedUriString(value, UriKind.Absolute) ? pair.Value : null;
        }

        public static T? GetValue<T>(this IEnumerable<INameValuePair<string>> pairs, string key, Func<string, T> converter) where T : struct
        {
            INameValuePair<string> pair;
            try
            {
                pair = NameValuePairSearcher.Find(pairs, key);
                // A null value and the literal "N/A" both count as absent; otherwise the trimmed
                // value goes to the converter, so " true " passed to bool.Parse gives true.
                return pair != null && pair.Value != null && pair.Value != "N/A" ? converter(pair.Value.Trim()) : (T?) null;
            }
            catch(Exception)
            {
                // Any exception becomes null, so to the caller a bad value looks the same as a
                // missing one.
                return null;
            }
        }

        public static bool? GetBool(this IEnumerable<INameValuePair<string>> pairs, string key)
        {
            // bool.Parse accepts "true" or "false" in any letter case; any other text throws
            // inside GetValue<T> and so yields null.
            return pairs.GetValue(key, bool.Parse);
        }

        public static T[] GetArray<T>(this IEnumerable<INameValuePair<string>> pairs, string key, Func<string, T> converter)
        {
            var pair = NameValuePairSearcher.Find(pairs, key);
            if (pair == null || string.IsNullOrWhiteSpace(pair.Value))
                return new T[0];
            try
            {
                // Items are trimmed before conversion, so "1, 2,3" with int.Parse gives [1,2,3];
                // an empty item, as in "1,,2", makes int.Parse throw.
                var tokens = pair.Value.Split(',');
                return tokens.Select(item => converter(item.Trim())).ToArray();
            }
            catch(Exception)
            {
                // One failing item discards the whole array rather than being skipped.
                return new T[0];
            }
        }

        public static TitledUrlPattern GetTitledUrlIcon(this IEnumerable<INameValuePair<string>> pairs, string key)
        {
            var line = pairs.GetValue(key);
            // Goes through GetValue, so a missing or empty value gives null instead of a pattern.
            return !string.IsNullOrEmpty(line) ? new TitledUrlPattern(line) : null;
        }
    }
}
