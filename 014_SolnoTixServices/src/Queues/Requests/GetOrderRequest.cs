/*
 * Fetches one order by its id, sending the integer OrderId to GetOrder as a string and returning
 * the service's response DTO as is.
 */
namespace SolnoTix.Services.Queues.Requests
{
    using System.Diagnostics.CodeAnalysis;

    using IxneDor.Logging;

    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;

    using SolnoTix.Services.DataObjects.Responses;
    using TerminalModule.Business.Services.DataObjects;

    public class GetOrderRequest : SecuredRequest<GetOrderResponseDTO>
    {
        /// <summary>
        /// Defaults to 0 if never set, and 0 is then sent as "0".
        /// </summary>
        public int OrderId { get; set; }

        public GetOrderRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry) : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        protected override GetOrderResponseDTO InvokeService(IFenvaRexService client)
        {
            return client.GetOrder(OrderId.ToString());
        }
    }
}
