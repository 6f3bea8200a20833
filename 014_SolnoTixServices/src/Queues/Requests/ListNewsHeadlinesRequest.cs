using IxneDor.Logging;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Contracts;

namespace SolnoTix.Services.Queues.Requests
{
    /// <summary>
    /// Request to get a list of news headlines.
    /// </summary>
    internal class ListNewsHeadlinesRequest : SecuredRequest<ListNewsHeadlinesResponseDTO>
    {
        /// <summary>
        /// Parameters for this request operation.
        /// </summary>
        public ListNewsHeadlinesRequestDTO Request { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sessionManager">Session manager.</param>
        /// <param name="loggerFacade">Logger</param>
        /// <param name="serverRegistry">Server registry.</param>
        public ListNewsHeadlinesRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        /// <summary>
        /// Invokes the service.
        /// </summary>
        /// <param name="client">The communication channel .</param>
        /// <returns>The service call response value.</returns>
        protected override ListNewsHeadlinesResponseDTO InvokeService(IFenvaRexService client)
        {
            // Request is passed straight through with no null check or defaults, so it must be set
            // before the request runs; every filter for the headline list comes from that object.
            return client.ListNewsHeadlines(this.Request);
        }
    }
}
