/*
 * Lists watchlists from the remote service; the request carries no parameters of its own, so
 * InvokeService calls GetWatchlists on the supplied client and returns its response DTO.
 */
namespace SolnoTix.Services.Queues.Requests
{
    using System.Diagnostics.CodeAnalysis;

    using IxneDor.Logging;

    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;

    using SolnoTix.Services.DataObjects.Responses;
    using TerminalModule.Business.Services.DataObjects;

    public class GetWatchlistsRequest : SecuredRequest<ListWatchlistResponseDTO>
    {
        public GetWatchlistsRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry) : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        protected override ListWatchlistResponseDTO InvokeService(IFenvaRexService client)
        {
            // No argument is sent, so the call carries no account or filter from this request.
            return client.GetWatchlists();
        }
    }
}
