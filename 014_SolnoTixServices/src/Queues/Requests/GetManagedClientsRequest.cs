using IxneDor.Logging;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Contracts;

namespace SolnoTix.Services.Queues.Requests
{
    /// <summary>
    /// Request to get a list of existing client accounts that the selected trading account is allowed to manage.
    /// </summary>
    internal class GetManagedClientsRequest : SecuredRequest<GetManagedClientsResponseDTO>
    {
        /// <summary>
        /// Gets/Sets the trading account id to get client accounts for;
        /// </summary>
        public int? TradingAccountId { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sessionManager">Session manager.</param>
        /// <param name="loggerFacade">Logger</param>
        /// <param name="serverRegistry">Server registry.</param>
        public GetManagedClientsRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        /// <summary>
        /// Invokes the service.
        /// </summary>
        /// <param name="client">The communication channel .</param>
        /// <returns>The service call response value.</returns>
        protected override GetManagedClientsResponseDTO InvokeService(IFenvaRexService client)
        {
            // TradingAccountId is nullable and forwarded unchanged, so null is sent as null. The
            // session's trading account is not substituted here, so callers that want the selected
            // account must set this property before the request runs.
            return client.GetManagedClients(TradingAccountId);
        }
    }
}
