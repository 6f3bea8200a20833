namespace IxneDor.Collections
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Emptiness checks for sequences, and appending an optional item.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// True when the sequence is null or has no items.
        /// </summary>
        public static bool IsEmpty<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }

        /// <summary>
        /// True when the sequence has at least one item.
        /// </summary>
        public static bool IsNotEmpty<T>(this IEnumerable<T> source)
        {
            return !source.IsEmpty();
        }

        /// <summary>
        /// The sequence followed by <paramref name="item"/>, or the sequence alone when the item is
        /// null.
        /// </summary>
        public static IEnumerable<T> ConcatNotNull<T>(this IEnumerable<T> source, T item)
        {
            return item == null ? source : source.Concat(new[] { item });
        }
    }
}
