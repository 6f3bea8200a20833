namespace IxneDor.Helpers
{
    using System;

    /// <summary>
    /// Time span helpers.
    /// </summary>
    public static class TimeSpanHelper
    {
        /// <summary>
        /// The number as a span of minutes.
        /// </summary>
        public static TimeSpan ToMinuteTimeSpan(this int minutes)
        {
            return TimeSpan.FromMinutes(minutes);
        }
    }
}
