namespace GoogleAnalytics.Services.Parameters
{
    /// <summary>
    /// <a href="https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters#ul">API parameter instance</a>
    /// </summary>
    public class UserLanguage : Parameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserLanguage"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public UserLanguage(string value) : base(value)
        {
        }

        /// <summary>
        /// Gets the name of this parameter.
        /// </summary>
        public override string Name
        {
            get
            {
                // Read from the current localization provider each time a request is built, so a
                // language switch affects later hits.
                return "ul";
            }
        }
    }
}
