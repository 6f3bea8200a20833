/*
 * Small collection helpers: Foreach and Fill do nothing when given null, and Clone returns an
 * array of count copies of value, which Shift uses for its NaN padding.
 */
using System;
using System.Collections.Generic;

namespace SolnoTix.Algo.Utilities
{
    internal static class EnumerableEx
    {
        public static void Foreach<T>(this IEnumerable<T> enumerable, Action<T> action)
        {
            if (enumerable == null || action == null)
                return;
            foreach (var value in enumerable)
            {
                action(value);
            }
        }

        public static void Fill<T>(this IList<T> list, T data, int count)
        {
            if (list == null)
                return;

            for (var i = 0; i < count; i++)
            {
                list.Add(data);
            }
        }

        /// <summary>
        /// A negative count makes the array allocation throw OverflowException.
        /// </summary>
        public static IEnumerable<T> Clone<T>(T value, int count)
        {
            var result = new T[count];
            for (var i = 0; i < result.Length; i++)
            {
                result[i] = value;
            }
            return result;
        }
    }
}
