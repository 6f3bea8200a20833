namespace GALVENO.Services.Time
{
    using System;
    using Prism.Events;

    /// <summary>
    /// Clock of the application: UTC from the system, local time in the time zone the user chose
    /// (the machine's zone until one is set). Changing the zone publishes
    /// <see cref="LocalTimeChangedEvent"/> with the new local time.
    /// </summary>
    public class TimeService : ITimeService
    {
        private readonly IEventAggregator _eventAggregator;
        private TimeZoneInfo _local = TimeZoneInfo.Local;

        /// <summary>
        /// Creates the clock; the event aggregator carries the time zone changes.
        /// </summary>
        public TimeService(IEventAggregator eventAggregator)
        {
            this._eventAggregator = eventAggregator;
        }

        /// <inheritdoc/>
        public DateTime UtcNow => DateTime.UtcNow;

        /// <inheritdoc/>
        public DateTime Now => TimeZoneInfo.ConvertTimeFromUtc(this.UtcNow, this._local);

        /// <inheritdoc/>
        public TimeZoneInfo Local
        {
            get { return this._local; }
            set
            {
                var zone = value ?? TimeZoneInfo.Local;
                if (zone.Equals(this._local))
                {
                    return;
                }

                this._local = zone;
                this._eventAggregator.GetEvent<LocalTimeChangedEvent>().Publish(this.Now);
            }
        }

        /// <inheritdoc/>
        public TimeZoneInfo GetTimeZone(string id)
        {
            // An unknown or empty id gives null, so callers fall back to Local.
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }

            try
            {
                return TimeZoneInfo.FindSystemTimeZoneById(id);
            }
            catch (TimeZoneNotFoundException)
            {
                return null;
            }
            catch (InvalidTimeZoneException)
            {
                return null;
            }
        }
    }
}
