namespace GALVENO.Services.CiPrism
{
    using System;

    using Prism.Events;

    /// <summary>
    /// Like a PRism subscription, this handles consumption of subscriber as a weakreference
    /// however this one catches any exceptions from the handler and raises ots to the UI
    /// </summary>
    public class CiEventSubscription<TPayload> : EventSubscription<TPayload>
    {
        public CiEventSubscription(IDelegateReference actionReference, IDelegateReference filterReference) :
            base(actionReference, filterReference)
        {
        }

        /// <summary>
        /// Runs synchronously on the publisher's thread. A handler exception is handled here and
        /// doesn't propagate back into Publish.
        /// </summary>
        public override void InvokeAction(Action<TPayload> action, TPayload argument)
        {
            try
            {
                action(argument);
            }
            catch (Exception ex)
            {
                ExceptionHandler.Handle(ex);
            }
        }
    }
}
