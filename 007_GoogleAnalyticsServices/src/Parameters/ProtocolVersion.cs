namespace GoogleAnalytics.Services.Parameters
{
    /// <summary>
    /// <a href="https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters#v">API parameter instance</a>
    /// </summary>
    public class ProtocolVersion : RequiredParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolVersion"/> class.
        /// </summary>
        /// <param name="value">
        ///     The value.
        /// </param>
        public ProtocolVersion(string value) : base(value)
        {
        }

        /// <summary>
        /// Gets the name of this parameter.
        /// </summary>
        public override string Name
        {
            get
            {
                // Required; the factory always supplies the constant "1".
                return "v";
            }
        }
    }
}
