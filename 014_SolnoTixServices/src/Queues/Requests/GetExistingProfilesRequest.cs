using IxneDor.Logging;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Contracts;

namespace SolnoTix.Services.Queues.Requests
{
    /// <summary>
    /// Request to get a list of existing profiles on the server.
    /// </summary>
    internal class GetExistingProfilesRequest : SecuredRequest<AllocationProfilesResponseDTO>
    {
        /// <summary>
        /// Gets/Sets the trading account id to get profiles for;
        /// </summary>
        public int? TradingAccountId { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sessionManager">Session manager.</param>
        /// <param name="loggerFacade">Logger</param>
        /// <param name="serverRegistry">Server registry.</param>
        public GetExistingProfilesRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        /// <summary>
        /// Invokes the service.
        /// </summary>
        /// <param name="client">The communication channel .</param>
        /// <returns>The service call response value.</returns>
        protected override AllocationProfilesResponseDTO InvokeService(IFenvaRexService client)
        {
            // TradingAccountId is nullable and passed unchanged; null is sent to the server as
            // null rather than being replaced by the session's trading account, unlike the market
            // search which reads the account from the session manager.
            return client.GetExistingProfiles(TradingAccountId);
        }
    }
}
