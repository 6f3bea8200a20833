using IxneDor.Logging;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Contracts;

namespace SolnoTix.Services.Queues.Requests
{
    /// <summary>
    /// Request to send back outstanding requests to the server.
    /// </summary>
    public class ClientMessageReplyRequest : SecuredRequest<ClientMessageReplyResponseDTO>
    {
        /// <summary>
        /// Gets/Sets the id of the outstanding request we're replying to.
        /// </summary>
        public int MessageId { get; set; }
        /// <summary>
        /// Has this object a text response?
        /// </summary>
        public bool IsTextResponse { get; set; }
        /// <summary>
        /// The textual response.
        /// </summary>
        public string TextResponse { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sessionManager">Session manager.</param>
        /// <param name="loggerFacade">Logger</param>
        /// <param name="serverRegistry">Server registry.</param>
        public ClientMessageReplyRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        /// <summary>
        /// Invokes the service.
        /// </summary>
        /// <param name="client">The communication channel .</param>
        /// <returns>The service call response value.</returns>
        protected override ClientMessageReplyResponseDTO InvokeService(IFenvaRexService client)
        {
            // A reply is sent as either an acceptance or free text, never both. When
            // IsTextResponse is false, TextResponse is ignored and the message is always accepted;
            // there is no path that declines without text.
            if (IsTextResponse == false)
            {
                // Both branches call the same ClientMessageReply with the MessageId as the
                // communication id; only the reply object differs.
                return client.ClientMessageReply(
                    new ClientMessageAcceptReplyDTO
                    {
                        ClientCommunicationId = this.MessageId,
                        Accepted = true
                    });
            }
            // Reached only when IsTextResponse is true. TextResponse is passed as set, so a null
            // or empty string goes to the server unchanged.
            return client.ClientMessageReply(
                new ClientMessageTextReplyDTO
                {
                    ClientCommunicationId = this.MessageId,
                    OtherResponse = this.TextResponse
                });
        }
    }
}
