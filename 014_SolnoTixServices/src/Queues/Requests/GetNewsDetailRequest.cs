using IxneDor.Logging;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Contracts;
using SolnoTix.Services.DataObjects.Responses;

namespace SolnoTix.Services.Queues.Requests
{
    /// <summary>
    /// Request to get the news detail from server.
    /// </summary>
    internal class GetNewsDetailRequest : SecuredRequest<GetNewsDetailResponseDTO>
    {
        /// <summary>
        /// Gets/Sets the story source.
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// Gets/Sets the id of the story.
        /// </summary>
        public string StoryId { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sessionManager">Session manager.</param>
        /// <param name="loggerFacade">Logger</param>
        /// <param name="serverRegistry">Server registry.</param>
        public GetNewsDetailRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        /// <summary>
        /// Invokes the service.
        /// </summary>
        /// <param name="client">The communication channel .</param>
        /// <returns>The service call response value.</returns>
        protected override GetNewsDetailResponseDTO InvokeService(IFenvaRexService client)
        {
            // Source and StoryId are sent in that order as plain strings with no checks; both must
            // be set before the request runs, since null or empty values go to the server
            // unchanged.
            return client.GetNewsDetail(Source, StoryId);
        }
    }
}
