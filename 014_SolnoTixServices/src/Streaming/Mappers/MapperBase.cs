/*
 * Serves as the base for mappers that turn a Lightstreamer IUpdateInfo into a typed object,
 * keeping the schema of field names and a set of static converters. A derived class reads a field
 * by position through GetValue, which picks the effective raw value and passes it through one of
 * the To* converters. Numeric conversions use the invariant culture, so a dot is always the
 * decimal separator whatever the machine locale.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using IxneDor.Helpers;
using SolnoTix.Enums;
using Lightstreamer.DotNet.Client;

namespace SolnoTix.Services.Streaming.Mappers
{
    public abstract class MapperBase<T> : IMapper<T>
    {
        public abstract T Map(IUpdateInfo info);

        public IEnumerable<string> Schema { get; }

        protected MapperBase(IEnumerable<string> schema)
        {
            Schema = schema;
        }

        protected static TRes GetValue<TRes>(int position, IUpdateInfo info, Func<object, TRes> converter) => converter(GetEffectiveValue(position, info));

        /// <summary>
        /// An unchanged field falls back to its old value, so a partial update still yields a
        /// complete object carrying the last known value of every field.
        /// </summary>
        protected static object GetEffectiveValue(int position, IUpdateInfo info) => info.IsValueChanged(position) ? info.GetNewValue(position) : info.GetOldValue(position);

        protected static bool ToBoolean(object value) => Convert.ToBoolean(value);

        /// <summary>
        /// Only with the flag set do null, empty or whitespace strings give 0. Without it, ""
        /// reaches Convert.ToInt32 and throws FormatException, while a null object converts to 0.
        /// </summary>
        protected static int ToInt32(object value, bool emptyStringAsZero) 
            => (emptyStringAsZero && string.IsNullOrWhiteSpace(value as string))
                ? 0 : Convert.ToInt32(value, NumberFormatInfo.InvariantInfo);

        protected static int ToInt32(object value) => ToInt32(value, false);

        protected static string ToString(object value) => Convert.ToString(value);

        protected static decimal ToDecimal(object value)
        {
            try
            {
                // Strings may have a sign, a decimal point and an exponent, but no thousands
                // separators or surrounding whitespace; for example "-1.5E2" gives -150 and " 3"
                // throws. Other types go through Convert. A FormatException is rethrown with the
                // offending value in its message.
                return value is string ? decimal.Parse(value as string, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, NumberFormatInfo.InvariantInfo) : Convert.ToDecimal(value, NumberFormatInfo.InvariantInfo);
            }
            catch (FormatException e)
            {
                throw new FormatException($"Incorrect format of decimal. Сurrent value is {value}", e);
            }
        }

        /// <summary>
        /// The value must be a string, and any other type fails the cast.
        /// </summary>
        protected static DateTime ToDateTime(object value) => DateTimeHelper.FromEpochDate((string)value);

        /// <summary>
        /// The numeric code is cast straight to the enum without checking that it is a defined
        /// member.
        /// </summary>
        protected static OrderDirection ToOrderDirection(object value) => (OrderDirection)Convert.ToInt32(value);

        /// <summary>
        /// Null or empty strings give null before any parsing. Any other value, including a
        /// non-string, goes on to the strict converter.
        /// </summary>
        protected static DateTime? ToNullableDateTime(object value) => string.IsNullOrEmpty(value as string) ? (DateTime?)null : ToDateTime(value);

        protected static decimal? ToNullableDecimal(object value) => string.IsNullOrEmpty(value as string) ? (decimal?)null : ToDecimal(value);
    }
}
