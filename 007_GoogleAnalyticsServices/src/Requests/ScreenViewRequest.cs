namespace GoogleAnalytics.Services.Requests
{
    using System.Collections.Generic;
    using System.Net;
    using IxneDor.Logging;
    using SolnoTix.Services;
    using GoogleAnalytics.Services.Enums;
    using GoogleAnalytics.Services.Parameters;

    /// <summary>
    /// Request for screen view
    /// </summary>
    public class ScreenViewRequest : GoogleAnalyticsRequestBase
    {
        /// <summary>
        /// Gets or sets the name of the screen.
        /// </summary>
        /// <value>
        /// The name of the screen.
        /// </value>
        public string ScreenName { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScreenViewRequest"/> class.
        /// </summary>
        /// <param name="loggerFacade">The logger for exceptions.</param>
        /// <param name="commonParams">The common parameters.</param>
        public ScreenViewRequest(ILogger loggerFacade, IEnumerable<Parameter> commonParams) : base(loggerFacade, commonParams)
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
                return HitTypes.ScreenView;
            }
        }

        /// <summary>
        /// Invokes the service.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <returns>Data from service</returns>
        protected override byte[] InvokeService(WebClient client)
        {
            // The screen name is added at send time, so a value set after creation is used. The
            // base then adds the hit type, checks the required fields and sends.
            Data.Add(new ScreenName(ScreenName));
            return base.InvokeService(client);
        }
    }
}
