namespace IxneDor.DateTimeManagement
{
    using System;

    /// <summary>
    /// Unit conversions for timer intervals and GMT times.
    /// </summary>
    public static class TimeConverter
    {
        /// <summary>
        /// Seconds as milliseconds, e.g. 30 gives 30000.
        /// </summary>
        public static int ConvertSecondsToMilliseconds(int seconds)
        {
            return seconds * 1000;
        }

        /// <summary>
        /// Minutes as milliseconds, e.g. 2 gives 120000.
        /// </summary>
        public static int ConvertMinuteToMilliseconds(int minutes)
        {
            return minutes * 60 * 1000;
        }

        /// <summary>
        /// Minutes as ticks of 100 nanoseconds.
        /// </summary>
        public static long ConvertMinuteToTicks(int minutes)
        {
            return minutes * TimeSpan.TicksPerMinute;
        }

        /// <summary>
        /// A time written in GMT (which has the same clock as UTC) marked as UTC.
        /// </summary>
        public static DateTime ConvertGMTtoUTC(DateTime gmt)
        {
            return DateTime.SpecifyKind(gmt, DateTimeKind.Utc);
        }
    }
}
