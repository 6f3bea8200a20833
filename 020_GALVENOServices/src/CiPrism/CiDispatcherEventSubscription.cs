namespace GALVENO.Services.CiPrism
{
    using System;
    using System.Threading;

    using Prism.Events;

    /// <summary>
    /// Like a PRism subscription, this handles consumption of subscriber as a weakreference
    /// however this one catches any exceptions from the handler and raises ots to the UI
    /// </summary>
    public class CiDispatcherEventSubscription<TPayload> : DispatcherEventSubscription<TPayload>
    {
        /// <summary>
        /// Kept here as well because the override posts to this context directly.
        /// </summary>
        private readonly SynchronizationContext _syncContext;

        public CiDispatcherEventSubscription(IDelegateReference actionReference, IDelegateReference filterReference, SynchronizationContext context) :
            base(actionReference, filterReference, context)
        {
            _syncContext = context;
        }

        /// <summary>
        /// Posted asynchronously to the given context, so the publisher doesn't wait. An exception
        /// thrown there is sent to ExceptionHandler instead of reaching the context's own
        /// unhandled-exception path.
        /// </summary>
        public override void InvokeAction(Action<TPayload> action, TPayload argument)
        {
            _syncContext.Post(
                o =>
                {
                    try
                    {
                        // The payload travels as the Post state object and is cast back here.
                        action((TPayload)o);
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandler.Handle(ex);
                    }
                },
                argument);
        }
    }
}
