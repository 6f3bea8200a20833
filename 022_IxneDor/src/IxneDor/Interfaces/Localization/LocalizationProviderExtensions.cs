using System;
using System.Linq;
using IxneDor.Core;

namespace IxneDor.Interfaces.Localization
{
    /// <summary>
    /// Translates enumeration values through a localization provider.
    /// </summary>
    public static class LocalizationProviderExtensions
    {
        /// <summary>
        /// Returns every value of the enumeration with its text, looked up under the key
        /// "[prefix_]TypeName_Value".
        /// </summary>
        public static NameValuePair<T>[] GetTranslation<T>(this ILocalizationProvider provider, string prefix = null)
        {
            return provider.GetModels(Enum.GetValues(typeof(T)).Cast<T>().ToArray(), prefix);
        }

        /// <summary>
        /// Returns the given values with their texts, looked up under the key "TypeName_Value".
        /// </summary>
        public static NameValuePair<T>[] GetModels<T>(this ILocalizationProvider provider, params T[] items)
        {
            return provider.GetModels(items, (string)null);
        }

        /// <summary>
        /// Returns the text of the enumeration value, looked up under the key "TypeName_Value".
        /// </summary>
        public static string GetString(this ILocalizationProvider provider, Enum id)
        {
            return provider.GetString(id.GetType().Name + "_" + id);
        }

        private static NameValuePair<T>[] GetModels<T>(this ILocalizationProvider provider, T[] items, string prefix)
        {
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            var head = string.IsNullOrEmpty(prefix) ? type.Name : prefix + "_" + type.Name;
            return items.Select(e => new NameValuePair<T>(provider.GetString(head + "_" + e), e)).ToArray();
        }
    }
}
