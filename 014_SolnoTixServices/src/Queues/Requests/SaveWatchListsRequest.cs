namespace SolnoTix.Services.Queues.Requests
{
    using System.Collections.Generic;

    using IxneDor.Logging;

    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;

    using SolnoTix.Services.DataObjects;
    using SolnoTix.Services.DataObjects.Requests;
    using SolnoTix.Services.DataObjects.Responses;
    using TerminalModule.Business.Services.DataObjects;

    /// <summary>
    /// Saves several watchlists one after another, then reads the watchlists back so the result
    /// holds them as the server now stores them.
    /// </summary>
    public class SaveWatchListsRequest : SecuredRequest<ListWatchlistResponseDTO>
    {
        public IEnumerable<ApiClientAccountWatchlistDTO> Watchlists { get; set; }

        public SaveWatchListsRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry) : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        /// <summary>
        /// A failing save stops the request, so the watchlists after it are not saved.
        /// </summary>
        protected override ListWatchlistResponseDTO InvokeService(IFenvaRexService client)
        {
            foreach (var watchlist in Watchlists)
            {
                client.SaveWatchlist(new ApiSaveWatchlistRequestDTO
                                         {
                                             Watchlist = watchlist
                                         });
            }

            return client.GetWatchlists();
        }
    }
}
