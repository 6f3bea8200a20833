using System;

namespace IxneDor.Logging
{
    /// <summary>
    /// Base of the services: holds the logger and writes the errors the service catches.
    /// </summary>
    public abstract class ServiceBase
    {
        /// <summary>
        /// Initializes the service with its logger.
        /// </summary>
        protected ServiceBase(ILogger logger)
        {
            this.Logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        /// Gets the logger of the service.
        /// </summary>
        protected ILogger Logger { get; }

        /// <summary>
        /// Handles an exception the service caught: writes it to the log as an error.
        /// </summary>
        protected virtual void OnError(Exception exception)
        {
            this.Logger.Error(exception);
        }
    }
}
