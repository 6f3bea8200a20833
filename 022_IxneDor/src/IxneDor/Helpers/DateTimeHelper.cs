namespace IxneDor.Helpers
{
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Conversions between <see cref="DateTime"/> and the Unix and epoch forms the servers use.
    /// </summary>
    public static class DateTimeHelper
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private static readonly Regex EpochDatePattern = new Regex(@"(-?\d+)", RegexOptions.Compiled);

        /// <summary>
        /// Whole seconds since 1970-01-01 UTC.
        /// </summary>
        public static long ToUnixTimestamp(this DateTime value)
        {
            return (long)(ToUtc(value) - Epoch).TotalSeconds;
        }

        /// <summary>
        /// Milliseconds since 1970-01-01 UTC.
        /// </summary>
        public static long ToUnixFullTimestamp(DateTime value)
        {
            return (long)(ToUtc(value) - Epoch).TotalMilliseconds;
        }

        /// <summary>
        /// The UTC time that lies the given number of seconds after 1970-01-01 UTC.
        /// </summary>
        public static DateTime FromUnixTimestamp(this long seconds)
        {
            return Epoch.AddSeconds(seconds);
        }

        /// <summary>
        /// The UTC time of an epoch date as JSON services write it, e.g. "/Date(1262304000000)/"
        /// (milliseconds since 1970-01-01 UTC; an offset suffix is ignored).
        /// </summary>
        public static DateTime FromEpochDate(string value)
        {
            var match = EpochDatePattern.Match(value ?? string.Empty);
            if (!match.Success)
                throw new FormatException("Not an epoch date: " + value);

            return Epoch.AddMilliseconds(long.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture));
        }

        private static DateTime ToUtc(DateTime value)
        {
            return value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : value;
        }
    }
}
