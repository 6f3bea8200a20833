namespace GoogleAnalytics.Services.Parameters
{
    /// <summary>
    /// <a href="https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters">API parameter instance</a>
    /// </summary>
    public abstract class RequiredParameter : Parameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RequiredParameter"/> class.
        /// </summary>
        /// <param name="value">
        ///     The value.
        /// </param>
        protected RequiredParameter(string value) : base(value)
        {
        }

        /// <summary>
        /// Gets a value indicating whether [is required].
        /// </summary>
        /// <value>
        /// <c>true</c> if [is required]; otherwise, <c>false</c>.
        /// </value>
        public override bool IsRequired
        {
            get
            {
                // A null or empty value on any required parameter drops the whole hit with a
                // warning instead of sending it.
                return true;
            }
        }
    }
}
