/*
 * Base for requests that call the authenticated service, and only while the session they were
 * created in is still current. The session id is captured once at construction. Execution, result
 * handling and error handling are each skipped silently if the user has logged out or the session
 * id has changed since, so stale requests neither call the server nor report back.
 */
using System;
using IxneDor.Logging;
using SolnoTix.Services;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.Server.Contracts;

namespace SolnoTix.Services.Queues.Requests
{
    /// <summary>
    /// This is base class for requests that requires an authenticated environment;
    /// </summary>
    public abstract class SecuredRequest<T> : ServerRequest<T, IFenvaRexService>
    {
        private readonly string _sessionId;

        protected SecuredRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(loggerFacade, serverRegistry)
        {
            if (sessionManager == null)
            {
                throw new ArgumentNullException("sessionManager");
            }

            SessionManager = sessionManager;
            // The id is captured here rather than read later, so a request queued before a
            // re-login is recognised as belonging to the old session.
            _sessionId = sessionManager.SessionId;
        }

        protected override void Execute()
        {
            if (IsSessionActive)
            {
                base.Execute();
            }
        }

        protected override void HandleResult(T result)
        {
            if (IsSessionActive)
            {
                base.HandleResult(result);
            }
        }

        protected override void HandleError(Exception ex)
        {
            if (IsSessionActive)
            {
                base.HandleError(ex);
            }
        }

        /// <summary>
        /// Gets service client.
        /// </summary>
        /// <returns></returns>
        protected override IFenvaRexService CreateClient()
        {
            return FenvaRexServiceClient.Create(ServerUrl, Timeout, SessionManager);
        }

        private bool IsSessionActive
        {
            get
            {
                // The captured and current ids are compared ordinally; an empty captured id means
                // the request never counts as active.
                return SessionManager.Status != SessionManagement.SessionStatus.LoggedOut
                       && !string.IsNullOrEmpty(_sessionId)
                       && string.CompareOrdinal(_sessionId, SessionManager.SessionId) == 0;
            }
        }

        protected ISessionManager SessionManager { get; private set; }
    }
}
