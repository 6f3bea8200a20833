/*
 * Saves a client account watchlist: InvokeService wraps the Watchlist property in a new
 * ApiSaveWatchlistRequestDTO, sends it through SaveWatchlist and returns the response.
 */
namespace SolnoTix.Services.Queues.Requests
{
    using IxneDor.Logging;

    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;

    using SolnoTix.Services.DataObjects;
    using SolnoTix.Services.DataObjects.Requests;
    using SolnoTix.Services.DataObjects.Responses;
    using TerminalModule.Business.Services.DataObjects;

    public class SaveWatchlistRequest : SecuredRequest<ApiSaveWatchlistResponseDTO>
    {
        /// <summary>
        /// Unlike DeleteWatchlistRequest, which takes a request DTO directly, this holds the
        /// watchlist itself, and the wrapper DTO is built on each call.
        /// </summary>
        public ApiClientAccountWatchlistDTO Watchlist { get; set; }

        public SaveWatchlistRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry) : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        protected override ApiSaveWatchlistResponseDTO InvokeService(IFenvaRexService client)
        {
            return client.SaveWatchlist(new ApiSaveWatchlistRequestDTO()
                                            {
                                                Watchlist = Watchlist
                                            });
        }
    }
}
