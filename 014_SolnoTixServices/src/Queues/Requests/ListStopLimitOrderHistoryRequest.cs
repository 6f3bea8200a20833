/*
 * Fetches stop/limit order history, forwarding the optional ClientAccountId and MaxResults to
 * ListStopLimitOrderHistory and returning its response DTO.
 */
namespace SolnoTix.Services.Queues.Requests
{
    using IxneDor.Logging;

    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;

    using SolnoTix.Services.DataObjects.Responses;
    using TerminalModule.Business.Services.DataObjects;

    public class ListStopLimitOrderHistoryRequest : SecuredRequest<ListStopLimitOrderHistoryResponseDTO>
    {
        /// <summary>
        /// Nullable, unlike the account id in ListOpenPositionsRequest; null is passed through to
        /// the service as is.
        /// </summary>
        public int? ClientAccountId { get; set; }
        /// <summary>
        /// Defaults to 0 when not set.
        /// </summary>
        public int MaxResults { get; set; }

        public ListStopLimitOrderHistoryRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry) : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        protected override ListStopLimitOrderHistoryResponseDTO InvokeService(IFenvaRexService client)
        {
            return client.ListStopLimitOrderHistory(ClientAccountId, MaxResults);
        }
    }
}
