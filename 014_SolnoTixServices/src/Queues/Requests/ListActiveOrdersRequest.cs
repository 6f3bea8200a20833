/*
 * Lists active orders: InvokeService copies the two optional settings into a new
 * ListActiveOrdersRequestDTO, sends it through ListActiveOrders and returns the service's
 * response.
 */
namespace SolnoTix.Services.Queues.Requests
{
    using System.Diagnostics.CodeAnalysis;

    using IxneDor.Logging;

    using SolnoTix.Services.DataObjects;
    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;

    using SolnoTix.Services.DataObjects.Responses;
    using TerminalModule.Business.Services.DataObjects;

    public class ListActiveOrdersRequest : SecuredRequest<ListActiveOrdersResponseDTO>
    {
        /// <summary>
        /// A null value is copied into the DTO as null; no default account is filled in here.
        /// </summary>
        public int? TradingAccountId { get; set; }

        /// <summary>
        /// Maps to the DTO's MaxResults field, and null leaves that field null.
        /// </summary>
        public int? MaxResultCount { get; set; }

        public ListActiveOrdersRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry) : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        protected override ListActiveOrdersResponseDTO InvokeService(IFenvaRexService client)
        {
            return client.ListActiveOrders(
                new ListActiveOrdersRequestDTO
                    {
                        TradingAccountId = TradingAccountId,
                        MaxResults = MaxResultCount
                    });
        }
    }
}
