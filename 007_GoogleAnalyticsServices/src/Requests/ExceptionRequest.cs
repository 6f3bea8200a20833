namespace GoogleAnalytics.Services.Requests
{
    using System.Collections.Generic;
    using System.Net;
    using IxneDor.Logging;
    using SolnoTix.Services;
    using GoogleAnalytics.Services.Enums;
    using GoogleAnalytics.Services.Parameters;

    /// <summary>
    /// Request for exceptions.
    /// </summary>
    public class ExceptionRequest : GoogleAnalyticsRequestBase
    {
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }

        public bool IsFatal { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionRequest"/> class.
        /// </summary>
        /// <param name="loggerFacade">The logger for exceptions.</param>
        /// <param name="commonParams">The common parameters.</param>
        public ExceptionRequest(ILogger loggerFacade, IEnumerable<Parameter> commonParams) : base(loggerFacade, commonParams)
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
                return HitTypes.Exception;
            }
        }

        /// <summary>
        /// Invokes the service.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <returns>Data from service</returns>
        protected override byte[] InvokeService(WebClient client)
        {
            // The description is added at send time; it is optional, so a null message still
            // sends.
            Data.Add(new ExceptionDescription(Description));
            Data.Add(new IsExceptionFatal(IsFatal));
            // The base adds the hit type, checks the required fields and posts the hit.
            return base.InvokeService(client);
        }
    }
}
