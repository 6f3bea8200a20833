namespace GoogleAnalytics.Services.Parameters
{
    /// <summary>
    /// <a href="https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters#el">API parameter instance</a>
    /// </summary>
    public class EventLabel : Parameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EventLabel"/> class.
        /// </summary>
        /// <param name="value">
        ///     The value.
        /// </param>
        public EventLabel(string value) : base(value)
        {
        }

        /// <summary>
        /// Gets the name of this parameter.
        /// </summary>
        public override string Name
        {
            get
            {
                // EventRequest adds this only for a non-empty label, so a hit without a label
                // sends no el field at all.
                return "el";
            }
        }
    }
}
