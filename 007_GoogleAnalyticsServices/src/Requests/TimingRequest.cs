namespace GoogleAnalytics.Services.Requests
{
    using System.Collections.Generic;
    using System.Net;
    using IxneDor.Logging;
    using SolnoTix.Services;
    using SolnoTix.Services.Enums;
    using GoogleAnalytics.Services.Enums;
    using GoogleAnalytics.Services.Parameters;

    /// <summary>
    /// Request for timings
    /// </summary>
    public class TimingRequest : GoogleAnalyticsRequestBase
    {
        /// <summary>
        /// Gets or sets the timing.
        /// </summary>
        /// <value>
        /// The timing.
        /// </value>
        public object Timing { get; set; }

        public string Category { get; set; }
        
        /// <summary>
        /// Gets or sets the time.
        /// </summary>
        /// <value>
        /// The time.
        /// </value>
        public long Milliseconds { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimingRequest"/> class.
        /// </summary>
        /// <param name="loggerFacade">The logger for exceptions.</param>
        /// <param name="commonParams">The common parameters.</param>
        public TimingRequest(ILogger loggerFacade, IEnumerable<Parameter> commonParams)
            : base(loggerFacade, commonParams)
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
                return HitTypes.Timing;
            }
        }

        /// <summary>
        /// Invokes the service.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <returns>Data from service</returns>
        protected override byte[] InvokeService(WebClient client)
        {
            // The timing name, duration and category are added at send time. All three are
            // required, so a hit without a category is dropped.
            Data.Add(new UserTimingVariableName(Timing));
            Data.Add(new UserTimingTime(Milliseconds));
            Data.Add(new UserTimingCategory(Category));
            // The base adds the hit type, checks the required fields and posts the hit.
            return base.InvokeService(client);
        }
    }
}
