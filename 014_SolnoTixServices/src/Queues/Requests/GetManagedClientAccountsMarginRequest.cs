using IxneDor.Logging;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Contracts;
using SolnoTix.Services.DataObjects.Responses;

namespace SolnoTix.Services.Queues.Requests
{
    /// <summary>
    /// Request margin information from the server about the managed client accounts.
    /// </summary>
    internal class GetManagedClientAccountsMarginRequest : SecuredRequest<GetManagedClientAccountsMarginResponseDTO>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sessionManager">Session manager.</param>
        /// <param name="loggerFacade">Logger</param>
        /// <param name="serverRegistry">Server registry.</param>
        public GetManagedClientAccountsMarginRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        /// <summary>
        /// Invokes the service.
        /// </summary>
        /// <param name="client">The communication channel .</param>
        /// <returns>The service call response value.</returns>
        protected override GetManagedClientAccountsMarginResponseDTO InvokeService(IFenvaRexService client)
        {
            // Takes no parameters: which managed accounts are returned is left to the server side,
            // not chosen here. The only account context sent is whatever the secured channel
            // supplies.
            return client.GetManagedClientAccountsMargin();
        }
    }
}
