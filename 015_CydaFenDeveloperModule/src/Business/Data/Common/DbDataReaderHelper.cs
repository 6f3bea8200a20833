/*
 * Extension methods that read a column by ordinal and turn a database NULL (DBNull) into an empty
 * result instead of failing on it.
 */
#region Using Directives

using System;
using System.Data.Common;

#endregion

namespace CydaFen.DeveloperModule.Business.Data.Common
{
    public static class DbDataReaderHelper
    {
        /// <summary>
        /// Gives null for DBNull; any other value is cast to T, so a value of an unrelated type
        /// throws InvalidCastException.
        /// </summary>
        public static T Get<T>(this DbDataReader reader, int ordinal) where T : class
        {
            var value = reader.GetValue(ordinal);
            if (!(value is DBNull))
            {
                return (T) value;
            }
            return default(T);
        }

        /// <summary>
        /// For value types, DBNull gives an empty Nullable; the unboxing cast needs the boxed value
        /// to be exactly T, so a boxed long read as decimal throws.
        /// </summary>
        public static T? GetNullable<T>(this DbDataReader reader, int ordinal) where T : struct
        {
            var value = reader.GetValue(ordinal);
            if (!(value is DBNull))
            {
                return (T) value;
            }
            return default(T?);
        }
    }
}
