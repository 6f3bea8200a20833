namespace GoogleAnalytics.Services.Parameters
{
    /// <summary>
    /// <a href="https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters#an">API parameter instance</a>
    /// </summary>
    public class ApplicationName : RequiredParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationName"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public ApplicationName(string value) : base(value)
        {
        }

        /// <summary>
        /// Gets the name of this parameter.
        /// </summary>
        public override string Name
        {
            get
            {
                // Required, and present on every request, so an empty configured title stops all
                // hits.
                return "an";
            }
        }
    }
}
