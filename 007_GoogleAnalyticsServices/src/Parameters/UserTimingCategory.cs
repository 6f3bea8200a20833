namespace GoogleAnalytics.Services.Parameters
{
    /// <summary>
    /// A string for categorizing all user timing variables into logical groups for easier reporting.
    /// <a href="https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters#utc">API parameter instance</a>
    /// </summary>
    public class UserTimingCategory : RequiredParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserTimingCategory"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public UserTimingCategory(string value) : base(value)
        {
        }

        /// <summary>
        /// Gets the name of this parameter.
        /// </summary>
        public override string Name
        {
            get
            {
                // Required; TimingRequest passes the kind of performance counter.
                return "utc";
            }
        }
    }
}
