using IxneDor.Logging;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Contracts;

namespace SolnoTix.Services.Queues.Requests
{
    /// <summary>
    /// Request to search for financial markets.
    /// </summary>
    public class FullSearchWithTagsRequest : SecuredRequest<FullMarketInformationSearchWithTagsResponseDTO>
    {
        /// <summary>
        /// Parameters for this query.
        /// </summary>
        public FullSearchWithTagsParams Params { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sessionManager">Session manager.</param>
        /// <param name="loggerFacade">Logger</param>
        /// <param name="serverRegistry">Server registry.</param>
        public FullSearchWithTagsRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        /// <summary>
        /// Invokes the service.
        /// </summary>
        /// <param name="client">The communication channel .</param>
        /// <returns>The service call response value.</returns>
        protected override FullMarketInformationSearchWithTagsResponseDTO InvokeService(IFenvaRexService client)
        {
            // Params must be set before the request runs, or reading its first member throws. The
            // trading account is always taken from the session manager at call time, not from
            // Params, so a search follows whichever account is active when the queued request
            // executes.
            return client.FullSearchWithTags(
                this.Params.Query,
                this.Params.TagId,
                this.Params.SearchByMarketCode,
                this.Params.SearchByMarketName,
                this.Params.CheckSpreadProducts,
                this.Params.CheckCfdProducts,
                this.Params.CheckBinaryProductType,
                this.Params.CheckOptions,
                this.Params.MaxResults,
                this.Params.UseMobileShortName,
                this.SessionManager.TradingAccountId);
        }
    }
}
