using System;
using IxneDor.Logging;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Contracts;
using SolnoTix.Services.Server.Clients;

namespace SolnoTix.Services.Queues.Requests
{
    /// <summary>
    /// This is base class for requests that doesn't require an authorization.
    /// </summary>
    public abstract class AnonymousRequest<T> : ServerRequest<T, ISessionService>
    {
        /// <summary>
        /// Twenty seconds, shorter than the 60-second default in ServerRequest.
        /// </summary>
        protected override TimeSpan Timeout
        {
            get { return TimeSpan.FromSeconds(20); }
        }

        protected AnonymousRequest(ILogger loggerFacade, IServerRegistry serverRegistry) 
            : base(loggerFacade, serverRegistry)
        {
        }

        /// <summary>
        /// Gets service client.
        /// </summary>
        /// <returns></returns>
        protected override ISessionService CreateClient()
        {
            // No session manager is passed, so these requests run without any session check.
            return SessionServiceClient.Create(ServerUrl, Timeout);
        }
    }
}
