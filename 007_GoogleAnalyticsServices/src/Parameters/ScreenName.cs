namespace GoogleAnalytics.Services.Parameters
{
    /// <summary>
    /// <a href="https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters#cd">API parameter instance</a>
    /// </summary>
    public class ScreenName : Parameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScreenName"/> class.
        /// </summary>
        /// <param name="value">
        ///     The value.
        /// </param>
        public ScreenName(string value) : base(value)
        {
        }

        /// <summary>
        /// Gets the name of this parameter.
        /// </summary>
        public override string Name
        {
            get
            {
                // Optional, so a null screen name does not block a screen view hit.
                return "cd";
            }
        }
    }
}
