/*
 * Deletes a watchlist through the remote service: a caller sets Watchlist, and when InvokeService
 * runs with an IFenvaRexService client it passes that DTO to DeleteWatchlist and returns the
 * response DTO.
 */
namespace SolnoTix.Services.Queues.Requests
{
    using System.Diagnostics.CodeAnalysis;

    using IxneDor.Logging;

    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;

    using SolnoTix.Services.DataObjects.Requests;
    using SolnoTix.Services.DataObjects.Responses;
    using TerminalModule.Business.Services.DataObjects;

    public class DeleteWatchlistRequest : SecuredRequest<ApiDeleteWatchlistResponseDTO>
    {
        public ApiDeleteWatchlistRequestDTO Watchlist { get; set; }

        public DeleteWatchlistRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry) : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        protected override ApiDeleteWatchlistResponseDTO InvokeService(IFenvaRexService client)
        {
            // Watchlist is passed exactly as set, so a null value here reaches DeleteWatchlist as
            // null.
            return client.DeleteWatchlist(Watchlist);
        }
    }
}
