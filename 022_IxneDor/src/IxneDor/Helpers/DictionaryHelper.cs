namespace IxneDor.Helpers
{
    using System;
    using System.Collections.Generic;
    using IxneDor.Collections;

    /// <summary>
    /// Builds dictionaries that can be saved as XML.
    /// </summary>
    public static class DictionaryHelper
    {
        /// <summary>
        /// A <see cref="SerializableDictionary{TKey,TValue}"/> with one entry per item; a later item
        /// with the same key replaces an earlier one.
        /// </summary>
        public static SerializableDictionary<TKey, TValue> ToSerializableDictionary<TItem, TKey, TValue>(
            this IEnumerable<TItem> items,
            Func<TItem, TKey> keySelector,
            Func<TItem, TValue> valueSelector)
        {
            var result = new SerializableDictionary<TKey, TValue>();
            foreach (var item in items)
                result[keySelector(item)] = valueSelector(item);

            return result;
        }
    }
}
