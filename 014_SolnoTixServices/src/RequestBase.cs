using System;
using GALVENO.Services;
using IxneDor.Logging;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Queues.Requests;

namespace SolnoTix.Services
{
    /// <summary>
    /// Base of the queued requests: the request processor calls Execute on its thread, and the
    /// request reports failure through <see cref="OnError"/>, on the UI thread unless
    /// <see cref="UseUiThread"/> is cleared.
    /// </summary>
    public abstract class RequestBase : IRequest
    {
        private IDispatcher _dispatcher;

        /// <summary>
        /// Initializes the request with its logger.
        /// </summary>
        protected RequestBase(ILogger logger)
        {
            this.Logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.UseUiThread = true;
        }

        /// <summary>
        /// Gets or sets the callback run with the error when the request fails.
        /// </summary>
        public Action<ErrorDTO> OnError { get; set; }

        /// <summary>
        /// Gets or sets whether the callbacks run on the UI thread (the default) or on the processor's thread.
        /// </summary>
        public bool UseUiThread { get; set; }

        /// <summary>
        /// Gets the logger.
        /// </summary>
        protected ILogger Logger { get; }

        /// <summary>
        /// Runs the request; callbacks go through the dispatcher.
        /// </summary>
        public void Execute(IDispatcher dispatcher)
        {
            this._dispatcher = dispatcher;
            this.Execute();
        }

        /// <summary>
        /// Releases what the request holds.
        /// </summary>
        public virtual void Dispose()
        {
        }

        /// <summary>
        /// The work of the request.
        /// </summary>
        protected abstract void Execute();

        /// <summary>
        /// Writes the exception to the log and passes it, as an error, to <see cref="OnError"/>.
        /// </summary>
        protected virtual void HandleError(Exception ex)
        {
            this.Logger.Warning(ex);
            var error = this.ConvertToError(ex);
            var onError = this.OnError;
            if (onError != null)
            {
                this.Invoke(() => onError(error));
            }
        }

        /// <summary>
        /// Makes the error reported for the exception.
        /// </summary>
        protected virtual ErrorDTO ConvertToError(Exception ex)
        {
            return new ErrorDTO { Exception = ex };
        }

        /// <summary>
        /// Runs the callback on the UI thread when <see cref="UseUiThread"/> is set and a dispatcher was
        /// given, otherwise at once; a null callback is ignored.
        /// </summary>
        protected void Invoke(Action action)
        {
            if (action == null)
            {
                return;
            }

            if (this.UseUiThread && this._dispatcher != null && !this._dispatcher.CheckAccess())
            {
                this._dispatcher.BeginInvoke(action);
                return;
            }

            action();
        }
    }
}
