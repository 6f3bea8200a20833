namespace IxneDor.Helpers
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using IxneDor.Core;

    /// <summary>
    /// Enum values, their descriptions and parsing.
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// The text of the value's <see cref="DescriptionAttribute"/>, looked up with
        /// <paramref name="inherit"/> as the attribute search's own flag; a value without one gives
        /// its name.
        /// </summary>
        public static string GetDescription(this Enum value, bool inherit = true)
        {
            if (value == null)
                return null;

            var name = value.ToString();
            var field = value.GetType().GetField(name);
            var attribute = field == null
                ? null
                : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute), inherit);
            return attribute != null ? attribute.Description : name;
        }

        /// <summary>
        /// All values of the enum, in declaration order.
        /// </summary>
        public static T[] GetValues<T>() where T : struct
        {
            return Enum.GetValues(typeof(T)).Cast<T>().ToArray();
        }

        /// <summary>
        /// All values of the enum as an array.
        /// </summary>
        public static T[] GetValuesArray<T>() where T : struct
        {
            return GetValues<T>();
        }

        /// <summary>
        /// The value with the given name, ignoring case.
        /// </summary>
        public static T Parse<T>(string value) where T : struct
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }

        /// <summary>
        /// Every value of the enum paired with its description.
        /// </summary>
        public static NameValuePair<T>[] GetData<T>() where T : struct
        {
            return GetValues<T>().Select(e => new NameValuePair<T>(GetDescription((Enum)(object)e), e)).ToArray();
        }

        /// <summary>
        /// True when all bits of the flag are set in the value.
        /// </summary>
        public static bool IsSet<T>(this T value, T flag) where T : struct, Enum
        {
            var bits = Convert.ToUInt64(flag);
            return (Convert.ToUInt64(value) & bits) == bits;
        }

        /// <summary>
        /// True when no bit of the flags value is set.
        /// </summary>
        public static bool IsNone<T>(this T value) where T : struct, Enum
        {
            return Convert.ToUInt64(value) == 0;
        }

        /// <summary>
        /// The value with the bits of the flag cleared.
        /// </summary>
        public static T Unset<T>(this T value, T flag) where T : struct, Enum
        {
            var bits = Convert.ToUInt64(value) & ~Convert.ToUInt64(flag);
            return (T)Enum.ToObject(typeof(T), bits);
        }
    }
}
