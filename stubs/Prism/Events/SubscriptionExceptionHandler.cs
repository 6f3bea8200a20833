// Stand-in for Prism.Core: the handler that event subscriptions hand a subscriber's exception to
// (EventSubscription.ExceptionHandler, which GALVENO's CiPrism subscriptions call).
namespace Prism.Events
{
    using System;
    using System.Diagnostics;
    using System.Runtime.ExceptionServices;
    using System.Threading;

    /// <summary>
    /// Raises a subscriber's exception on the UI thread, where the application's unhandled
    /// exception handling sees it.
    /// </summary>
    public class SubscriptionExceptionHandler
    {
        /// <summary>
        /// Gets or sets the handler every subscription uses.
        /// </summary>
        public static SubscriptionExceptionHandler Default { get; set; } = new SubscriptionExceptionHandler();

        /// <summary>
        /// Gets or sets the UI context the exception is raised on; the first
        /// <see cref="EventAggregator"/> made on a thread with a context sets it.
        /// </summary>
        public SynchronizationContext Context { get; set; }

        /// <summary>
        /// Throws the exception again on <see cref="Context"/>, keeping its stack trace; without a
        /// context it is written to the trace listeners.
        /// </summary>
        public virtual void Handle(Exception exception)
        {
            var context = Context;
            if (context == null)
            {
                Trace.TraceError(exception.ToString());
                return;
            }

            var info = ExceptionDispatchInfo.Capture(exception);
            context.Post(_ => info.Throw(), null);
        }
    }
}
