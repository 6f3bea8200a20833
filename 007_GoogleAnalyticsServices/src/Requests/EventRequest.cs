namespace GoogleAnalytics.Services.Requests
{
    using System.Collections.Generic;
    using System.Net;
    using IxneDor.Logging;
    using SolnoTix.Services;
    using GoogleAnalytics.Services.Enums;
    using GoogleAnalytics.Services.Parameters;

    /// <summary>
    /// Request for event
    /// </summary>
    public class EventRequest : GoogleAnalyticsRequestBase
    {
        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        /// <value>
        /// The action.
        /// </value>
        public string Action { get; set; }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        public EventCategories Category { get; set; }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>
        /// The label.
        /// </value>
        public string Label { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="EventRequest"/> class.
        /// </summary>
        /// <param name="loggerFacade">The logger for exceptions.</param>
        /// <param name="commonParams">The common parameters.</param>
        public EventRequest(ILogger loggerFacade, IEnumerable<Parameter> commonParams) : base(loggerFacade, commonParams)
        {
        }

        /// <summary>
        /// Gets the type of the hit.
        /// </summary>
        /// <value>
        /// The type of the hit.
        /// </value>
        protected override HitTypes HitType
        {
            get
            {
                return HitTypes.Event;
            }
        }

        /// <summary>
        /// Invokes the service.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <returns>Data from service</returns>
        protected override byte[] InvokeService(WebClient client)
        {
            // Action, category and label are added at send time, so properties set after the
            // factory built the request still take effect. A null or empty action throws here.
            Data.Add(new EventAction(Action));
            Data.Add(new GoogleAnalytics.Services.Parameters.EventCategory(Category.ToString()));
            // An empty label is left out rather than sent blank.
            if (!string.IsNullOrEmpty(Label))
            {
                Data.Add(new EventLabel(Label));
            }

            // The base adds the hit type, checks the required fields and posts the hit.
            return base.InvokeService(client);
        }
    }
}
