using IxneDor.Logging;
using SolnoTix.Services.Server;
using LightInject;
using SolnoTix.Services.Server.Contracts;

namespace SolnoTix.Services.Queues.Requests
{
    /// <summary>
    /// Verify client has a valid version 
    /// </summary>
    public class GetVersionInformationRequest : AnonymousRequest<SolnoTix.Services.DataObjects.Responses.GetVersionInformationResponseDTO>
    {
        /// <summary>
        /// Gets or sets the app key.
        /// </summary>
        /// <value>The app key.</value>
        public string AppKey { get; set; }

        public GetVersionInformationRequest(ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(loggerFacade, serverRegistry)
        {
        }

        /// <summary>
        /// AppKey is passed unchanged. The request makes a single attempt with the 20-second
        /// anonymous timeout.
        /// </summary>
        protected override SolnoTix.Services.DataObjects.Responses.GetVersionInformationResponseDTO InvokeService(ISessionService client)
        {
            return client.GetVersionInformation(AppKey).GetAwaiter().GetResult();
        }
    }
}
