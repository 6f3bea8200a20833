/*
 * Fetches price ticks for a market, passing MarketId and TickCount to GetPriceTicks as strings and
 * returning the response DTO.
 */
namespace SolnoTix.Services.Queues.Requests
{
    using System.Diagnostics.CodeAnalysis;

    using IxneDor.Logging;

    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;

    using SolnoTix.Services.DataObjects.Responses;
    using TerminalModule.Business.Services.DataObjects;

    public class GetPriceTicksRequest : SecuredRequest<GetPriceTickResponseDTO>
    {
        public int MarketId { get; set; }
        public int TickCount { get; set; }

        public GetPriceTicksRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry) : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        protected override GetPriceTickResponseDTO InvokeService(IFenvaRexService client)
        {
            // Both integers are sent as text, so a MarketId of 12 with a TickCount of 50 becomes
            // "12" and "50".
            return client.GetPriceTicks(MarketId.ToString(), TickCount.ToString());
        }
    }
}
