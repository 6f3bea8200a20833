namespace GoogleAnalytics.Services.Parameters
{
    /// <summary>
    /// <a href="https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters">API parameter instance</a>
    /// </summary>
    public abstract class Parameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Parameter"/> class.
        /// </summary>
        /// <param name="value">
        ///     The value.
        /// </param>
        protected Parameter(string value)
        {
            // The value is stored as given, null included. Only required parameters are checked
            // for null or empty before a hit is sent.
            Value = value;
        }

        /// <summary>
        /// Gets the name of this parameter.
        /// </summary>
        public abstract string Name { get; }


        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public string Value { get; set; }

        /// <summary>
        /// Gets a value indicating whether [is required].
        /// </summary>
        /// <value>
        /// <c>true</c> if [is required]; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsRequired
        {
            get
            {
                // Optional by default, so an empty value here never blocks a hit.
                return false;
            }
        }
    }
}
