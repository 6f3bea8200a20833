/*
 * Lists the open positions of one client account by passing ClientAccountId to ListOpenPositions
 * and returning the response DTO unchanged.
 */
namespace SolnoTix.Services.Queues.Requests
{
    using System.Diagnostics.CodeAnalysis;

    using IxneDor.Logging;

    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;

    using SolnoTix.Services.DataObjects.Responses;
    using TerminalModule.Business.Services.DataObjects;

    public class ListOpenPositionsRequest : SecuredRequest<ListOpenPositionsResponseDTO>
    {
        /// <summary>
        /// This property is not nullable, so an unset value is sent as 0 rather than being left
        /// out.
        /// </summary>
        public int ClientAccountId { get; set; }

        public ListOpenPositionsRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry) : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        protected override ListOpenPositionsResponseDTO InvokeService(IFenvaRexService client)
        {
            return client.ListOpenPositions(ClientAccountId);
        }
    }
}
