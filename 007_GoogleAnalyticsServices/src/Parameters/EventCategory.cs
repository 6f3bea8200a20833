namespace GoogleAnalytics.Services.Parameters
{
    /// <summary>
    /// <a href="https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters#ec">API parameter instance</a>
    /// </summary>
    public class EventCategory : Parameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EventCategory"/> class.
        /// </summary>
        /// <param name="value">
        ///     The value.
        /// </param>
        public EventCategory(string value) : base(value)
        {
        }

        /// <summary>
        /// Gets the name of this parameter.
        /// </summary>
        public override string Name
        {
            get
            {
                // Filled from the EventCategories enum name, for example "UserAction" or
                // "Trading".
                return "ec";
            }
        }
    }
}
