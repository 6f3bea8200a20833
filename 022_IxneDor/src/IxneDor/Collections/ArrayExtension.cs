namespace IxneDor.Collections
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Extension methods for arrays.
    /// </summary>
    public static class ArrayExtension
    {
        /// <summary>
        /// Joins the arrays, in order, into one array.
        /// </summary>
        public static T[] Concat<T>(this IEnumerable<T[]> arrays)
        {
            return arrays == null ? new T[0] : arrays.Where(e => e != null).SelectMany(e => e).ToArray();
        }

        /// <summary>
        /// The items of the array followed by the given items, as one array.
        /// </summary>
        public static T[] Concat<T>(this T[] first, IEnumerable<T> second)
        {
            return (first ?? new T[0]).Concat<T>(second ?? Enumerable.Empty<T>()).ToArray();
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
