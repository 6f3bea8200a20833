using ForexTrader.Services.ResearchServiceReference;
using IxneDor.Logging;
using SolnoTix.Services;

namespace ForexTrader.Services.Requests
{
    /// <summary>
    /// Base of the requests to the research web service: each call goes through a new client on the
    /// service's configured endpoint.
    /// </summary>
    public abstract class ResearchRequestBase<T> : ServerRequestBase<T, ResearchServiceSoapClient>
    {
        /// <summary>
        /// Initializes the request with its logger.
        /// </summary>
        protected ResearchRequestBase(ILogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// Creates a client on the endpoint that the application configuration gives the research service.
        /// </summary>
        protected override ResearchServiceSoapClient CreateClient()
        {
            return new ResearchServiceSoapClient();
        }
    }
}
