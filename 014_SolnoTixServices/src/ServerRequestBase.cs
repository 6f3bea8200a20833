using System;
using IxneDor.Logging;

namespace SolnoTix.Services
{
    /// <summary>
    /// Base of the requests answered by a remote service: a client is created for the call and
    /// disposed after it.
    /// </summary>
    public abstract class ServerRequestBase<TResponse, TClient> : RequestBase<TResponse>
        where TClient : IDisposable
    {
        /// <summary>
        /// Initializes the request with its logger.
        /// </summary>
        protected ServerRequestBase(ILogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// Creates the client of the service.
        /// </summary>
        protected abstract TClient CreateClient();

        /// <summary>
        /// Calls the service through the client.
        /// </summary>
        protected abstract TResponse InvokeService(TClient client);

        /// <summary>
        /// Calls the service through a new client.
        /// </summary>
        protected override TResponse GetResult()
        {
            using (var client = this.CreateClient())
            {
                return this.InvokeService(client);
            }
        }
    }
}
