using System;
using IxneDor.Logging;

namespace SolnoTix.Services
{
    /// <summary>
    /// Base of the queued requests that produce a result: <see cref="GetResult"/> runs on the
    /// processor's thread and the result goes to <see cref="OnResult"/>, or the failure to OnError.
    /// </summary>
    public abstract class RequestBase<T> : RequestBase
    {
        /// <summary>
        /// Initializes the request with its logger.
        /// </summary>
        protected RequestBase(ILogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// Gets or sets the callback run with the result.
        /// </summary>
        public Action<T> OnResult { get; set; }

        /// <summary>
        /// Gets the result and hands it to <see cref="HandleResult"/>; an exception goes to HandleError.
        /// </summary>
        protected override void Execute()
        {
            T result;
            try
            {
                result = this.GetResult();
            }
            catch (Exception ex)
            {
                this.HandleError(ex);
                return;
            }

            this.HandleResult(result);
        }

        /// <summary>
        /// Produces the result of the request.
        /// </summary>
        protected abstract T GetResult();

        /// <summary>
        /// Passes the result to <see cref="OnResult"/>.
        /// </summary>
        protected virtual void HandleResult(T result)
        {
            var onResult = this.OnResult;
            if (onResult != null)
            {
                this.Invoke(() => onResult(result));
            }
        }
    }
}
