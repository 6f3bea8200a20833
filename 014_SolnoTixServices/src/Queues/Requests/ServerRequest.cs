/*
 * Runs a server call with retries, performance tracking and fault conversion for subclasses that
 * supply the client and the call. GetResult creates a fresh client for each attempt and calls
 * InvokeService inside a using block. On failure it logs, records a failed hit, and either pauses
 * and retries or rethrows. AttempCount defaults to 1, so retries happen only in subclasses that
 * raise it.
 */
using System;
using IxneDor.Logging;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Performance.Counters;
using SolnoTix.Services.Server;
using LightInject;

namespace SolnoTix.Services.Queues.Requests
{
    /// <summary>
    /// Base class for server request operations.
    /// </summary>
    public abstract class ServerRequest<TResponse, TClient> : ServerRequestBase<TResponse, TClient> where TClient : IDisposable
    {
        protected const int MultipleAttempCount = 6;

        private static readonly TimeSpan DefaultTimeout = TimeSpan.FromSeconds(60);

        protected ServerRequest(ILogger loggerFacade, IServerRegistry serverRegistry) : base(loggerFacade)
        {
            if (serverRegistry == null)
            {
                throw new ArgumentNullException("serverRegistry");
            }

            AttempCount = 1;
            ServerRegistry = serverRegistry;
        }

        /// <summary>
        /// This property is injected, and it must be set before GetResult runs, since every attempt
        /// calls it.
        /// </summary>
        [Inject]
        public IPerformanceService PerformanceService { get; set; }

        protected virtual TimeSpan Timeout
        {
            get { return DefaultTimeout; }
        }

        protected string ServerUrl
        {
            get { return ServerRegistry.CurrentServer.RestApiUrl; }
        }

        protected IServerRegistry ServerRegistry { get; private set; }

        /// <summary>
        /// Gets or sets the cancellation token.
        /// </summary>
        /// <value>The cancellation token.</value>
        public System.Threading.CancellationToken CancellationToken { get; set; }

        protected int AttempCount { get; set; }

        protected override ErrorDTO ConvertToError(Exception ex)
        {
            ErrorDTO error;
            try
            {
                // The service's own ErrorDTO fault is preferred; if extraction throws or yields
                // null, the base conversion is used.
                error = WebFaultExceptionHelper.GetFault<ErrorDTO>(ex);
            }
            catch (Exception)
            {
                error = base.ConvertToError(ex);
            }
            return error ?? base.ConvertToError(ex);
        }

        protected override TResponse GetResult()
        {
            var attemp = 1;
            while (true)
            {
                // The concrete type name plus this instance's hash code identify the timing entry,
                // so the Start, Stop and Abort calls match up for each attempt.
                var hashCode = GetHashCode();
                var timeId = GetType().Name;
                try
                {
                    using (var client = CreateClient())
                    {
                        PerformanceService.Start(PerformanceCounterType.Requests, timeId, hashCode);
                        var result = InvokeService(client);
                        PerformanceService.Stop(PerformanceCounterType.Requests, timeId, hashCode);

                        return result;
                    }
                }
                catch (Exception e)
                {
                    PerformanceService.Abort(PerformanceCounterType.Requests, timeId, hashCode);
                    this.PerformanceService.AddHit(PerformanceCounterType.RequestsFailed, timeId, hashCode, 0L);

                    Logger.Warning(e.ToString());

                    if (!CanAttemp(attemp, e))
                    {
                        throw;
                    }

                    // The thread pauses for a fixed 500 ms between attempts. With AttempCount 6, a
                    // request that keeps failing makes six calls and waits 2.5 s in total before
                    // rethrowing.
                    System.Threading.Thread.Sleep(500);
                }

                attemp++;
            }
        }

        protected virtual bool CanAttemp(int attempt, Exception ex)
        {
            // Attempt numbers start at 1, so with the default AttempCount of 1 the first failure
            // is rethrown. A cancelled token stops retrying even when attempts remain.
            return !CancellationToken.IsCancellationRequested && attempt < AttempCount;
        }
    }
}
