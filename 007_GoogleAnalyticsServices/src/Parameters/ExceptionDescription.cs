namespace GoogleAnalytics.Services.Parameters
{
    /// <summary>
    /// <a href="https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters#exd">API parameter instance</a>
    /// </summary>
    public class ExceptionDescription : Parameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionDescription"/> class.
        /// </summary>
        /// <param name="value">
        ///     The value.
        /// </param>
        public ExceptionDescription(string value) : base(value)
        {
        }

        /// <summary>
        /// Gets the name of this parameter.
        /// </summary>
        public override string Name
        {
            get
            {
                // Optional, so a null description still lets the exception hit go out.
                return "exd";
            }
        }
    }
}
