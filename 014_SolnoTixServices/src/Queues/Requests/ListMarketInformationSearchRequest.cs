/*
 * Searches market information by name pattern: InvokeService forwards the five flags and the
 * pattern to ListMarketInformationSearch, adds the literal 1000 and the trading account taken from
 * the session manager, and returns the response DTO.
 */
namespace SolnoTix.Services.Queues.Requests
{
    using IxneDor.Logging;

    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;

    using SolnoTix.Services.DataObjects.Responses;
    using TerminalModule.Business.Services.DataObjects;

    public class ListMarketInformationSearchRequest : SecuredRequest<ListMarketInformationResponseDTO>
    {
        public string NamePattern { get; set; }
        public bool SearchByMarketCode { get; set; }
        public bool SearchByMarketName { get; set; }
        public bool SpreadProductType { get; set; }
        public bool CdfProductType { get; set; }
        public bool BinaryProductType { get; set; }

        public ListMarketInformationSearchRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry) : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        protected override ListMarketInformationResponseDTO InvokeService(IFenvaRexService client)
        {
            // SessionManager.TradingAccountId is read when this method runs, not when the request
            // is built, so the call uses whatever account the session holds at that moment.
            return client.ListMarketInformationSearch(
                SearchByMarketCode,
                SearchByMarketName,
                SpreadProductType,
                CdfProductType,
                BinaryProductType,
                NamePattern,
                1000,
                SessionManager.TradingAccountId);
        }
    }
}
