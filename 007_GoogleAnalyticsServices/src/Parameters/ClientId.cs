namespace GoogleAnalytics.Services.Parameters
{
    /// <summary>
    /// <a href="https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters#cid">API parameter instance</a>
    /// </summary>
    public class ClientId : RequiredParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientId"/> class.
        /// </summary>
        /// <param name="value">
        ///     The client identifier.
        /// </param>
        public ClientId(string value) : base(value)
        {
        }

        /// <summary>
        /// Gets the name of this parameter.
        /// </summary>
        public override string Name
        {
            get
            {
                // Required, but the factory substitutes a default id when none is set, so requests
                // built there always carry one.
                return "cid";
            }
        }
    }
}
