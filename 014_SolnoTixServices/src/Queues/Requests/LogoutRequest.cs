/*
 * Ends a session anonymously by passing UserName and SessionId to DeleteSession and blocking on
 * the task until its response returns. Unlike LoginRequest, the constructor leaves AttempCount at
 * whatever the base sets.
 */
namespace SolnoTix.Services.Queues.Requests
{
    using SolnoTix.Services.DataObjects.Responses;
    using SolnoTix.Services.Server;
    using IxneDor.Logging;
    using SolnoTix.Services.Server.Contracts;

    public class LogoutRequest : AnonymousRequest<SessionDeletionResponseDTO>
    {
        public string UserName { get; set; }
        
        public string SessionId { get; set; }

        public LogoutRequest(ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(loggerFacade, serverRegistry)
        {
        }
        
        protected override SessionDeletionResponseDTO InvokeService(ISessionService client)
        {
            return client.DeleteSession(UserName, SessionId).GetAwaiter().GetResult();
        }
    }
}
