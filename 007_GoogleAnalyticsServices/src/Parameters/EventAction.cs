namespace GoogleAnalytics.Services.Parameters
{
    using System;

    /// <summary>
    /// <a href="https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters#ea">API parameter instance</a>
    /// </summary>
    public class EventAction : Parameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EventAction"/> class.
        /// </summary>
        /// <param name="value">
        ///     The value.
        /// </param>
        public EventAction(string value) : base(value)
        {
            // This runs inside EventRequest.InvokeService, so a null or empty action surfaces as
            // an exception during sending rather than as a skipped hit.
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentException("Value must not be empty.", "value");
            }
        }

        /// <summary>
        /// Gets the name of this parameter.
        /// </summary>
        public override string Name
        {
            get
            {
                return "ea";
            }
        }
    }
}
