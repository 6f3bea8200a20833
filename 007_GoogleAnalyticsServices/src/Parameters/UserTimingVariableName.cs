namespace GoogleAnalytics.Services.Parameters
{
    using SolnoTix.Services.Enums;

    /// <summary>
    /// <a href="https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters#utv">API parameter instance</a>
    /// </summary>
    public class UserTimingVariableName : RequiredParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserTimingVariableName"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public UserTimingVariableName(object value) : base(value.ToString())
        {
            
        }

        /// <summary>
        /// Gets the name of this parameter.
        /// </summary>
        public override string Name
        {
            get
            {
                // Required; the value is the enum name of the timing, for example
                // EventActions.Login gives "Login".
                return "utv";
            }
        }
    }
}
