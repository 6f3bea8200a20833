using System;
using IxneDor.Interfaces;

namespace IxneDor.Logging
{
    /// <summary>
    /// Base of the services the application starts after login and stops at logout or shutdown.
    /// </summary>
    public abstract class RunnableServiceBase : ServiceBase, IRunnable, IDisposable
    {
        /// <summary>
        /// Initializes the service with its logger.
        /// </summary>
        protected RunnableServiceBase(ILogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// Gets whether the service was started and not stopped since.
        /// </summary>
        protected bool IsStarted { get; private set; }

        /// <inheritdoc />
        public virtual void Start()
        {
            this.IsStarted = true;
        }

        /// <inheritdoc />
        public virtual void Stop()
        {
            this.IsStarted = false;
        }

        /// <summary>
        /// Stops the service if it runs.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Stops the service if it runs; subclasses release their resources here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && this.IsStarted)
            {
                this.Stop();
            }
        }
    }
}
