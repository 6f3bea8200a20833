/*
 * Defines an internal secured request that asks the service to simulate a trade order. The caller
 * fills Order, and InvokeService sends it to SimulateTrade and returns the simulated response.
 */
#region

using IxneDor.Logging;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Contracts;

#endregion

namespace SolnoTix.Services.Queues.Requests
{
    internal class SimulateTradeRequest : SecuredRequest<ApiSimulateTradeOrderResponseDTO>
    {
        /// <summary>
        /// This order is only simulated here: the request calls SimulateTrade, not an order-placing
        /// call.
        /// </summary>
        public NewTradeOrderRequestDTO Order { get; set; }

        public SimulateTradeRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        protected override ApiSimulateTradeOrderResponseDTO InvokeService(IFenvaRexService client)
        {
            return client.SimulateTrade(Order);
        }
    }
}
