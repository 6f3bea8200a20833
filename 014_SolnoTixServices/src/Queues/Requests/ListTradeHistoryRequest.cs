/*
 * Fetches trade history for an optional client account, forwarding ClientAccountId and MaxResults
 * to ListTradeHistory and returning the response DTO.
 */
namespace SolnoTix.Services.Queues.Requests
{
    using IxneDor.Logging;

    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;

    using SolnoTix.Services.DataObjects.Responses;
    using TerminalModule.Business.Services.DataObjects;

    public class ListTradeHistoryRequest : SecuredRequest<ListTradeHistoryResponseDTO>
    {
        /// <summary>
        /// Null is handed to ListTradeHistory unchanged, with no account taken from the session
        /// here.
        /// </summary>
        public int? ClientAccountId { get; set; }
        public int MaxResults { get; set; }

        public ListTradeHistoryRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry) : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        protected override ListTradeHistoryResponseDTO InvokeService(IFenvaRexService client)
        {
            return client.ListTradeHistory(ClientAccountId, MaxResults);
        }
    }
}
