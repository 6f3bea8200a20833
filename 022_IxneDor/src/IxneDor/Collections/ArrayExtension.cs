namespace IxneDor.Collections
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Extension methods for arrays.
    /// </summary>
    public static class ArrayExtension
    {
        /// <summary>
        /// Joins the sequences, in order, into one array.
        /// </summary>
        public static T[] Concat<T>(this IEnumerable<IEnumerable<T>> sequences)
        {
            return sequences == null ? new T[0] : sequences.Where(e => e != null).SelectMany(e => e).ToArray();
        }

        /// <summary>
        /// The items of the array followed by the given items, as one array.
        /// </summary>
        public static T[] Concat<T>(this T[] first, IEnumerable<T> second)
        {
            return Enumerable.Concat(first ?? new T[0], second ?? Enumerable.Empty<T>()).ToArray();
        }

        /// <summary>
        /// The items of the array followed by one more item, as a new array; a missing item adds
        /// nothing, as a missing array stands for none.
        /// </summary>
        public static T[] Concat<T>(this T[] first, T item)
        {
            return Enumerable.Concat(first ?? new T[0], item == null ? new T[0] : new[] { item }).ToArray();
        }

        /// <summary>
        /// The position of the first item equal to the given one, or -1.
        /// </summary>
        public static int IndexOf<T>(this T[] array, T item)
        {
            return Array.IndexOf(array, item);
        }

        /// <summary>
        /// True when both arrays are null, or hold equal items in the same order.
        /// </summary>
        public static bool ArrayEquals<T>(this T[] first, T[] second)
        {
            if (ReferenceEquals(first, second))
                return true;

            if (first == null || second == null)
                return false;

            return first.SequenceEqual(second);
        }

        /// <summary>
        /// The last item of the list.
        /// </summary>
        public static T GetLast<T>(this IList<T> list)
        {
            return list[list.Count - 1];
        }
    }
}
