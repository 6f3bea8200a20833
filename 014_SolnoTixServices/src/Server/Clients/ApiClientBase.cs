/*
 * Gives derived API clients a channel of type T for the current server, plus a helper that retries
 * calls on it. The constructor subscribes to ServerChangedEvent before building the first channel
 * from the registry's current server. Each later event disposes the old channel and builds a new
 * one through CreateChannel. Dispose(true) removes the subscription.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Prism.Events;

namespace SolnoTix.Services.Server.Clients
{
    public abstract class ApiClientBase<T> : IDisposable where T : IDisposable
    {
        /// <summary>
        /// Retries allowed after the first try, so a call that keeps failing runs seven times in
        /// all.
        /// </summary>
        private const int Attempts = 6;

        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        protected Task<TResult> RepeatCall<TResult>(Func<Task<TResult>> unitOfWork)
        {
            // Runs the work on the thread pool and retries at once, with no delay, after any
            // exception; attempts counts failures from 0, and the failure seen when it is already
            // 6 (the seventh call) is rethrown.
            return Task.Run(async () =>
            {
                var attempts = 0;
                while (attempts <= Attempts)
                {
                    try
                    {
                        return await unitOfWork.Invoke();
                    }
                    catch (Exception)
                    {
                        if (attempts >= Attempts)
                        {
                            throw;
                        }

                        attempts++;
                    }
                }

                return default(TResult);
            });
        }

        private readonly IEventAggregator _eventAggregator;

        protected T Channel { get; private set; }

        protected abstract T CreateChannel(ServerInfo obj);

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected ApiClientBase(IEventAggregator eventAggregator, IServerRegistry serverRegistry)
        {
            _eventAggregator = eventAggregator;
            eventAggregator.GetEvent<ServerChangedEvent>()
                .Subscribe(OnServerChangedEvent);

            // CreateChannel is overridable and runs here before any derived constructor body, so
            // overrides must not rely on fields set there.
            Channel = CreateChannel(serverRegistry.CurrentServer);
        }

        private void OnServerChangedEvent(ServerInfo serverInfo)
        {
            var channel = Channel;
            channel?.Dispose();

            Channel = CreateChannel(serverInfo);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _eventAggregator.GetEvent<ServerChangedEvent>()
                    .Unsubscribe(OnServerChangedEvent);
            }

        }
    }
}
