using IxneDor.Logging;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Contracts;
using SolnoTix.Services.DataObjects.Responses;

namespace SolnoTix.Services.Queues.Requests
{
    /// <summary>
    /// Request possible outstanding issues to be replied to.
    /// </summary>
    internal class GetClientMessagesRequest : SecuredRequest<ClientMessagesResponseDTO>
    {
        /// <summary>
        /// Gets/Sets the Culture Id to request the messages for.
        /// </summary>
        public int CultureId { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sessionManager">Session manager.</param>
        /// <param name="loggerFacade">Logger</param>
        /// <param name="serverRegistry">Server registry.</param>
        public GetClientMessagesRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        /// <summary>
        /// Invokes the service.
        /// </summary>
        /// <param name="client">The communication channel .</param>
        /// <returns>The service call response value.</returns>
        protected override ClientMessagesResponseDTO InvokeService(IFenvaRexService client)
        {
            // CultureId defaults to zero if never set, and that zero is sent as it stands. Set it
            // before the request runs so messages come back for the intended culture.
            return client.GetClientMessages(CultureId);
        }
    }
}
