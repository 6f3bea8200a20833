using IxneDor.Logging;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Contracts;

namespace SolnoTix.Services.Queues.Requests
{
    /// <summary>
    /// Request to delete Profiles server side.
    /// </summary>
    public class DeleteProfileRequest : SecuredRequest<DeleteProfileResponseDTO>
    {
        /// <summary>
        /// Gets/Sets the Profiles to delete.
        /// </summary>
        public DeleteProfileRequestDTO Profile { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sessionManager">Session manager.</param>
        /// <param name="loggerFacade">Logger</param>
        /// <param name="serverRegistry">Server registry.</param>
        public DeleteProfileRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        /// <summary>
        /// Invokes the service.
        /// </summary>
        /// <param name="client">The communication channel .</param>
        /// <returns>The service call response value.</returns>
        protected override DeleteProfileResponseDTO InvokeService(IFenvaRexService client)
        {
            // Profile is passed straight through with no null check, so it must be set before the
            // request runs. Its content decides what the server deletes; this class adds nothing
            // to it.
            return client.DeleteProfile(Profile);
        }
    }
}
