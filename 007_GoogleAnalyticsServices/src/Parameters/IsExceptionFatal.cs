namespace GoogleAnalytics.Services.Parameters
{
    /// <summary>
    /// <a href="https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters#exf">API parameter instance</a>
    /// </summary>
    public class IsExceptionFatal : Parameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IsExceptionFatal"/> class.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public IsExceptionFatal(bool value) : base(value ? "1" : "0")
        {
        }

        /// <summary>
        /// Gets the name of this parameter.
        /// </summary>
        public override string Name
        {
            get
            {
                // The flag is encoded as "1" or "0", not as the .NET text "True" or "False".
                return "exf";
            }
        }
    }
}
