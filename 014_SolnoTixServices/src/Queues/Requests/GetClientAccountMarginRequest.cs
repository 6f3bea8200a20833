using IxneDor.Logging;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Contracts;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.Services.Queues.Requests
{
    /// <summary>
    /// Request information from the server about the Active Account.
    /// </summary>
    internal class GetClientAccountMarginRequest : SecuredRequest<ClientAccountMarginDTO>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sessionManager">Session manager.</param>
        /// <param name="loggerFacade">Logger</param>
        /// <param name="serverRegistry">Server registry.</param>
        public GetClientAccountMarginRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        /// <summary>
        /// Invokes the service.
        /// </summary>
        /// <param name="client">The communication channel .</param>
        /// <returns>The service call response value.</returns>
        protected override ClientAccountMarginDTO InvokeService(IFenvaRexService client)
        {
            // The account id is read from the session manager when the call runs, not when the
            // request is created. ActiveClientAccount must be set by then, or this line throws
            // before any server call is made.
            return client.GetClientAccountMargin(this.SessionManager.ActiveClientAccount.ClientAccountId);
        }
    }
}
