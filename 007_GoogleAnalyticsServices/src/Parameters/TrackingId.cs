namespace GoogleAnalytics.Services.Parameters
{
    /// <summary>
    /// <a href="https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters#tid">API parameter instance</a>
    /// </summary>
    public class TrackingId : RequiredParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TrackingId"/> class.
        /// </summary>
        /// <param name="value">
        ///     The value.
        /// </param>
        public TrackingId(string value) : base(value)
        {
        }

        /// <summary>
        /// Gets the name of this parameter.
        /// </summary>
        public override string Name
        {
            get
            {
                // Required; the factory always passes its fixed constant.
                return "tid";
            }
        }
    }
}
