/*
 * Defines a secured request that saves a profile. The caller sets Profile, and the service client
 * then receives it through SaveProfile, whose response becomes the request's result.
 */
#region

using IxneDor.Logging;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Contracts;

#endregion

namespace SolnoTix.Services.Queues.Requests
{
    public class SaveProfileRequest : SecuredRequest<SaveProfileResponseDTO>
    {
        /// <summary>
        /// Set this before the request runs, because InvokeService passes it unchanged to the
        /// service.
        /// </summary>
        public SaveProfileRequestDTO Profile { get; set; }

        public SaveProfileRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        protected override SaveProfileResponseDTO InvokeService(IFenvaRexService client)
        {
            // The service's response is returned as is, with no checks here.
            return client.SaveProfile(Profile);
        }
    }
}
