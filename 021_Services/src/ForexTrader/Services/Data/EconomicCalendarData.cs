namespace ForexTrader.Services.Data
{
    using System;

    /// <summary>
    /// An economic calendar event as the client shows it, built from the research service's record.
    /// </summary>
    public class EconomicCalendarData
    {
        public EconomicCalendarData(DateTime releaseDate, string @event, string impact, string actual, string previous, string forecast, string definition, string description)
        {
            this.ReleaseDate = releaseDate;
            this.Event = @event;
            this.Impact = impact;
            this.Actual = actual;
            this.Previous = previous;
            this.Forecast = forecast;
            this.Definition = definition;
            this.Description = description;
        }

        /// <summary>
        /// Release time, in UTC.
        /// </summary>
        public DateTime ReleaseDate { get; }

        /// <summary>
        /// "Country:Name" of the event.
        /// </summary>
        public string Event { get; }

        /// <summary>
        /// The impact level as text.
        /// </summary>
        public string Impact { get; }

        public string Actual { get; }

        public string Previous { get; }

        /// <summary>
        /// The consensus figure.
        /// </summary>
        public string Forecast { get; }

        /// <summary>
        /// What the figure measures.
        /// </summary>
        public string Definition { get; }

        /// <summary>
        /// Why the figure matters.
        /// </summary>
        public string Description { get; }
    }
}
