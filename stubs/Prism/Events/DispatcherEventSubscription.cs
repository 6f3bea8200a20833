// Stand-in for Prism.Core: Prism.Events.DispatcherEventSubscription<TPayload>.
namespace Prism.Events
{
    using System;
    using System.Threading;

    /// <summary>
    /// A subscription whose handler runs on the UI thread, posted to the given context.
    /// </summary>
    public class DispatcherEventSubscription<TPayload> : EventSubscription<TPayload>
    {
        private readonly SynchronizationContext _syncContext;

        /// <summary>
        /// Creates the subscription that posts to <paramref name="context"/>.
        /// </summary>
        public DispatcherEventSubscription(IDelegateReference actionReference, IDelegateReference filterReference, SynchronizationContext context)
            : base(actionReference, filterReference)
        {
            _syncContext = context;
        }

        /// <summary>
        /// Posts the action to the context; the publisher does not wait for it.
        /// </summary>
        public override void InvokeAction(Action<TPayload> action, TPayload argument)
        {
            _syncContext.Post(o => action((TPayload)o), argument);
        }
    }
}
