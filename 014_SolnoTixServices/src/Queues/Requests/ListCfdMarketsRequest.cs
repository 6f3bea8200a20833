/*
 * Lists CFD markets matching NamePattern for one client account, always passing the fixed
 * MaxResultCount of 1000 to ListCfdMarkets and returning the response DTO.
 */
namespace SolnoTix.Services.Queues.Requests
{
    using IxneDor.Logging;

    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;

    using SolnoTix.Services.DataObjects.Responses;
    using TerminalModule.Business.Services.DataObjects;

    public class ListCfdMarketsRequest : SecuredRequest<ListCfdMarketsResponseDTO>
    {
        private const int MaxResultCount = 1000;

        public string NamePattern { get; set; }
        public int ClientAccountId { get; set; }

        public ListCfdMarketsRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry) : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        protected override ListCfdMarketsResponseDTO InvokeService(IFenvaRexService client)
        {
            // The second argument is always null and the last is the 1000 constant, so only
            // NamePattern and ClientAccountId vary from one request to the next.
            return client.ListCfdMarkets(NamePattern, null, ClientAccountId, MaxResultCount);
        }
    }
}
