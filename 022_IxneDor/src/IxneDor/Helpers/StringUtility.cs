namespace IxneDor.Helpers
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// String building helpers.
    /// </summary>
    public static class StringUtility
    {
        /// <summary>
        /// The line of the text at the zero-based index (lines split at CR/LF), or an empty string
        /// when the text has fewer lines.
        /// </summary>
        public static string GetLine(this string text, int index)
        {
            var lines = text.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
            return index >= 0 && index < lines.Length ? lines[index] : string.Empty;
        }

        /// <summary>
        /// The text in round brackets, e.g. "Sell" becomes "(Sell)".
        /// </summary>
        public static string WrapWithBrackets(this string text)
        {
            return "(" + text + ")";
        }

        /// <summary>
        /// The text between two copies of the wrapper, e.g. quotes.
        /// </summary>
        public static string WrapWith(this string text, string wrapper)
        {
            return wrapper + text + wrapper;
        }

        /// <summary>
        /// True when one of the texts equals the given text under the comparison.
        /// </summary>
        public static bool ContainsText(IEnumerable<string> texts, string text, StringComparison comparison)
        {
            return texts != null && texts.Any(e => string.Equals(e, text, comparison));
        }

        /// <summary>
        /// True when the text is neither null nor empty.
        /// </summary>
        public static bool IsNotEmpty(this string text)
        {
            return !string.IsNullOrEmpty(text);
        }

        /// <summary>
        /// The position of the first text equal to the given one ignoring case, or -1.
        /// </summary>
        public static int IndexOfIgnoreCase(this IEnumerable<string> texts, string text)
        {
            var index = 0;
            foreach (var item in texts)
            {
                if (string.Equals(item, text, StringComparison.OrdinalIgnoreCase))
                    return index;

                index++;
            }

            return -1;
        }

        /// <summary>
        /// The UTF-8 text held in the bytes.
        /// </summary>
        public static string GetString(this byte[] bytes)
        {
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Adds the item to a list kept as text, one item per line.
        /// </summary>
        public static StringBuilder AppendListItem(this StringBuilder builder, string item)
        {
            if (builder.Length > 0)
                builder.AppendLine();

            return builder.Append(item);
        }

        /// <summary>
        /// The values joined with the separator.
        /// </summary>
        public static string Join(this IEnumerable values, string separator)
        {
            return values == null ? string.Empty : string.Join(separator, values.Cast<object>());
        }

        /// <summary>
        /// The named property of each item, joined with the separator.
        /// </summary>
        public static string Join(IEnumerable items, string separator, string propertyName)
        {
            if (items == null)
                return string.Empty;

            return string.Join(separator, items.Cast<object>().Select(e =>
            {
                var property = e?.GetType().GetProperty(propertyName);
                return property == null ? e : property.GetValue(e, null);
            }));
        }

        /// <summary>
        /// The values, one per line.
        /// </summary>
        public static string JoinInLines(IEnumerable values)
        {
            return Join(values, Environment.NewLine);
        }

        /// <summary>
        /// Fills the numbered placeholders of the pattern: the first argument goes into
        /// {<paramref name="firstIndex"/>}, the next into the following number, and so on. Other text,
        /// and placeholders without an argument, stay as they are.
        /// </summary>
        public static string ProcessPattern(string pattern, int firstIndex, params object[] args)
        {
            if (string.IsNullOrEmpty(pattern) || args == null)
                return pattern;

            return Regex.Replace(pattern, @"\{(\d+)\}", match =>
            {
                var index = int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) - firstIndex;
                return index >= 0 && index < args.Length ? Convert.ToString(args[index], CultureInfo.InvariantCulture) : match.Value;
            });
        }

        /// <summary>
        /// The text without its last <paramref name="count"/> characters, e.g. "ChartViewModel" without 9 is "Chart".
        /// </summary>
        public static string RemoveFinalChars(string text, int count)
        {
            if (text == null)
                return null;

            return count >= text.Length ? string.Empty : text.Substring(0, text.Length - count);
        }

        /// <summary>
        /// The value formatted with the invariant culture.
        /// </summary>
        public static string ToInvariantCultureString(this IFormattable value)
        {
            return value?.ToString(null, CultureInfo.InvariantCulture);
        }
    }
}
