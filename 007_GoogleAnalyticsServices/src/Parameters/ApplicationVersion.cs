namespace GoogleAnalytics.Services.Parameters
{
    /// <summary>
    /// <a href="https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters#av">API parameter instance</a>
    /// </summary>
    public class ApplicationVersion : RequiredParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationVersion"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public ApplicationVersion(string value) : base(value)
        {
        }

        /// <summary>
        /// Gets the name of this parameter.
        /// </summary>
        public override string Name
        {
            get
            {
                // Required, and present on every request, so an empty version text stops all hits.
                return "av";
            }
        }
    }
}
