/*
 * Fetches one open position by order id: InvokeService turns the integer OrderId into its decimal
 * string form, passes it to GetOpenPosition and returns the response DTO unchanged.
 */
namespace SolnoTix.Services.Queues.Requests
{
    using System.Diagnostics.CodeAnalysis;

    using IxneDor.Logging;

    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;

    using SolnoTix.Services.DataObjects.Responses;
    using TerminalModule.Business.Services.DataObjects;

    public class GetOpenPositionRequest : SecuredRequest<GetOpenPositionResponseDTO>
    {
        public int OrderId { get; set; }

        public GetOpenPositionRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry) : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        protected override GetOpenPositionResponseDTO InvokeService(IFenvaRexService client)
        {
            // For an OrderId of 4521 the service receives the string "4521".
            return client.GetOpenPosition(OrderId.ToString());
        }
    }
}
