namespace IxneDor.Collections
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Extension methods for sequences.
    /// </summary>
    public static class EnumerableEx
    {
        /// <summary>
        /// Runs the action on every item; a null sequence does nothing.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            if (source == null)
                return;

            foreach (var item in source)
                action(item);
        }

        /// <summary>
        /// Runs the action on every item at once and returns the items, so calls can be chained; a
        /// null sequence does nothing and gives null.
        /// </summary>
        public static IEnumerable<T> Foreach<T>(this IEnumerable<T> source, Action<T> action)
        {
            var items = source?.ToList();
            ForEach(items, action);
            return items;
        }

        /// <summary>
        /// The items of the sequence followed by the item.
        /// </summary>
        public static IEnumerable<T> Concat<T>(this IEnumerable<T> source, T item)
        {
            return Enumerable.Concat(source ?? Enumerable.Empty<T>(), new[] { item });
        }

        /// <summary>
        /// The item followed by the items of the sequence.
        /// </summary>
        public static IEnumerable<T> Concat<T>(this T item, IEnumerable<T> rest)
        {
            return Enumerable.Concat(new[] { item }, rest ?? Enumerable.Empty<T>());
        }

        /// <summary>
        /// The items of the first sequence, then the item, then the items of the second sequence
        /// (e.g. two groups of menu entries with a separator between them).
        /// </summary>
        public static IEnumerable<T> Concat<T>(this IEnumerable<T> first, T item, IEnumerable<T> second)
        {
            return Enumerable.Concat(Enumerable.Concat(first ?? Enumerable.Empty<T>(), new[] { item }), second ?? Enumerable.Empty<T>());
        }

        /// <summary>
        /// True when the value equals one of the given values.
        /// </summary>
        public static bool In<T>(this T value, params T[] values)
        {
            return values != null && values.Contains(value);
        }
    }
}
