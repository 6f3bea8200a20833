using System;
using IxneDor.Logging;

namespace CydaFen.DeveloperModule.Business.Remoting
{
    /// <summary>
    /// Base of the UI-side proxies that call the managers living in the remote AppDomain of the
    /// <see cref="IRemoteService"/>.
    /// </summary>
    public abstract class ProxyBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProxyBase"/> class.
        /// </summary>
        protected ProxyBase(IRemoteService remoteService, ILogger logger)
        {
            if (remoteService == null) throw new ArgumentNullException(nameof(remoteService));
            if (logger == null) throw new ArgumentNullException(nameof(logger));

            this.RemoteService = remoteService;
            this.Logger = logger;
        }

        /// <summary>
        /// Gets the service that hosts the remote managers.
        /// </summary>
        protected IRemoteService RemoteService { get; }

        /// <summary>
        /// Gets the logger.
        /// </summary>
        protected ILogger Logger { get; }

        /// <summary>
        /// Runs a call on the remote domain. When the domain has been unloaded, the remote service
        /// is initialized again and the call is made once more.
        /// </summary>
        protected T InvokeRemote<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (AppDomainUnloadedException e)
            {
                this.Logger.Warning("Remote domain unloaded, initializing it again.", e);
                this.RemoteService.ReInitialize();
                return call();
            }
        }

        /// <summary>
        /// Runs a call on the remote domain, as <see cref="InvokeRemote{T}(Func{T})"/>.
        /// </summary>
        protected void InvokeRemote(Action call)
        {
            this.InvokeRemote<object>(() =>
            {
                call();
                return null;
            });
        }
    }
}
