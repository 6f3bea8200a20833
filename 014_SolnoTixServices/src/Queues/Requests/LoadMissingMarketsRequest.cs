/*
 * Loads market information for a given set of market ids, wrapping MarketIds and the session's
 * trading account in a ListMarketInformationRequestDTO for ListMarketInformation.
 */
namespace SolnoTix.Services.Queues.Requests
{
    using IxneDor.Logging;

    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;

    using SolnoTix.Services.DataObjects;
    using SolnoTix.Services.DataObjects.Responses;
    using TerminalModule.Business.Services.DataObjects;

    public class LoadMissingMarketsRequest : SecuredRequest<ListMarketInformationResponseDTO>
    {
        public int[] MarketIds { get; set; }

        public LoadMissingMarketsRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry) : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        protected override ListMarketInformationResponseDTO InvokeService(IFenvaRexService client)
        {
            // The trading account comes from SessionManager at call time, while the ids are passed
            // as the same array reference the caller set.
            return client.ListMarketInformation(
                new ListMarketInformationRequestDTO { MarketIds = MarketIds, TradingAccountId = SessionManager.TradingAccountId });
        }
    }
}
