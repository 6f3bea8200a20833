namespace IxneDor.Collections
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Extension methods for collections and dictionaries.
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>
        /// Adds every given item to the collection.
        /// </summary>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (items == null)
                return;

            foreach (var item in items.ToArray())
                collection.Add(item);
        }

        /// <summary>
        /// Adds the item at the end of the list and drops the oldest items from the front while the
        /// list holds more than maxCount items.
        /// </summary>
        public static void Add<T>(this IList<T> list, T item, int maxCount)
        {
            list.Add(item);
            while (list.Count > maxCount)
                list.RemoveAt(0);
        }

        /// <summary>
        /// Removes every given item from the collection.
        /// </summary>
        public static void RemoveRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (items == null)
                return;

            foreach (var item in items.ToArray())
                collection.Remove(item);
        }

        /// <summary>
        /// Removes the entries with the given keys from the dictionary.
        /// </summary>
        public static void RemoveRange<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IEnumerable<TKey> keys)
        {
            if (keys == null)
                return;

            foreach (var key in keys.ToArray())
                dictionary.Remove(key);
        }

        /// <summary>
        /// A new dictionary holding the entries of the given keys only; keys named twice are taken
        /// once and keys the dictionary lacks are left out.
        /// </summary>
        public static Dictionary<TKey, TValue> Clone<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, params TKey[] keys)
        {
            var result = new Dictionary<TKey, TValue>();
            foreach (var key in keys)
            {
                TValue value;
                if (dictionary.TryGetValue(key, out value))
                    result[key] = value;
            }

            return result;
        }

        /// <summary>
        /// Replaces the items of the collection with the given ones.
        /// </summary>
        public static void Fill<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            var newItems = items?.ToArray() ?? new T[0];
            collection.Clear();
            foreach (var item in newItems)
                collection.Add(item);
        }

        /// <summary>
        /// Brings the list in line with the source: items whose key the source no longer has are
        /// removed, items whose key is still there are updated, and new source entries are created
        /// and added in source order.
        /// </summary>
        /// <param name="list">List to bring in line.</param>
        /// <param name="source">Current data.</param>
        /// <param name="sourceKey">Key of a data entry.</param>
        /// <param name="itemKey">Key of a list item; it matches the key of the entry it shows.</param>
        /// <param name="create">Makes the list item for a new entry.</param>
        /// <param name="update">Refreshes an existing item from its entry.</param>
        public static void Sync<T, TSource, TKey>(
            this IList<T> list,
            IEnumerable<TSource> source,
            Func<TSource, TKey> sourceKey,
            Func<T, TKey> itemKey,
            Func<TSource, T> create,
            Action<T, TSource> update)
        {
            var data = (source ?? Enumerable.Empty<TSource>()).ToArray();
            var keys = new HashSet<TKey>(data.Select(sourceKey));

            for (var i = list.Count - 1; i >= 0; i--)
            {
                if (!keys.Contains(itemKey(list[i])))
                    list.RemoveAt(i);
            }

            var existing = new Dictionary<TKey, T>();
            foreach (var item in list)
                existing[itemKey(item)] = item;

            foreach (var entry in data)
            {
                T item;
                if (existing.TryGetValue(sourceKey(entry), out item))
                {
                    update?.Invoke(item, entry);
                }
                else
                {
                    item = create(entry);
                    existing[sourceKey(entry)] = item;
                    list.Add(item);
                }
            }
        }

        /// <summary>
        /// The value under the key, or the default of its type when the key is absent.
        /// </summary>
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            TValue value;
            return dictionary.TryGetValue(key, out value) ? value : default(TValue);
        }

        /// <summary>
        /// The value under the key; when absent, it is created from the key, stored and returned.
        /// </summary>
        public static TValue GetOrCreate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> create)
        {
            TValue value;
            if (!dictionary.TryGetValue(key, out value))
            {
                value = create(key);
                dictionary[key] = value;
            }

            return value;
        }
    }
}
