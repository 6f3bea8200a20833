namespace GALVENO.Services.Time
{
    using System;

    /// <summary>
    /// The current time in the time zone the user chose for the application.
    /// </summary>
    public interface ITimeService
    {
        /// <summary>
        /// The current time in UTC.
        /// </summary>
        DateTime UtcNow { get; }

        /// <summary>
        /// The current time in the selected time zone (Local).
        /// </summary>
        DateTime Now { get; }

        /// <summary>
        /// The time zone the application shows times in.
        /// </summary>
        TimeZoneInfo Local { get; set; }

        /// <summary>
        /// The system time zone of that id, or null when there is none.
        /// </summary>
        TimeZoneInfo GetTimeZone(string id);
    }
}
