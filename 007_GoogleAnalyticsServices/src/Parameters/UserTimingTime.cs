namespace GoogleAnalytics.Services.Parameters
{
    /// <summary>
    /// <a href="https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters#utt">API parameter instance</a>
    /// </summary>
    public class UserTimingTime : RequiredParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserTimingTime"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public UserTimingTime(long value) : base(value.ToString())
        {
        }

        /// <summary>
        /// Gets the name of this parameter.
        /// </summary>
        public override string Name
        {
            get
            {
                // The duration is sent as plain digits, for example 1500 becomes "1500".
                return "utt";
            }
        }
    }
}
