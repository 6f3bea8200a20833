/*
 * Runs a tagged market search: every search setting comes from the Params object, and
 * InvokeService spreads its fields into SearchWithTags along with the session's trading account,
 * then returns the response DTO.
 */
namespace SolnoTix.Services.Queues.Requests
{
    using IxneDor.Logging;

    using SolnoTix.Services.DataObjects.Responses;
    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;

    public class SearchWithTagsRequest : SecuredRequest
        <MarketInformationSearchWithTagsResponseDTO>
    {
        public SearchWithTagsParams Params { get; set; }

        public SearchWithTagsRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry) : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        protected override MarketInformationSearchWithTagsResponseDTO InvokeService(IFenvaRexService client)
        {
            // Params must be assigned before this runs, since each argument dereferences it; the
            // account id is read from SessionManager at call time.
            return client.SearchWithTags(
                 Params.Query,
                 Params.TagId,
                 Params.CheckCfdProducts,
                 Params.CheckSpreadProducts,
                 Params.CheckOptions,
                 Params.UseMobileShortName,
                 Params.MaxResults,
                 SessionManager.TradingAccountId);
        }
    }
}
