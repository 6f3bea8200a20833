namespace GALVENO.Services.CiPrism
{
    using System;
    using System.Threading.Tasks;

    using Prism.Events;

    /// <summary>
    /// Like a PRism subscription, this handles consumption of subscriber as a weakreference
    /// however this one catches any exceptions from the handler and raises ots to the UI
    /// </summary>
    public class CiBackgroundEventSubscription<TPayload> : BackgroundEventSubscription<TPayload>
    {
        public CiBackgroundEventSubscription(IDelegateReference actionReference, IDelegateReference filterReference) :
            base(actionReference, filterReference)
        {
        }

        /// <summary>
        /// The handler runs on a thread-pool task that nobody awaits, so Publish returns before it
        /// runs. Without the catch, a handler exception would go unobserved; here it is passed to
        /// ExceptionHandler.
        /// </summary>
        public override void InvokeAction(Action<TPayload> action, TPayload argument)
        {
            Task.Run(() =>
            {
                try
                {
                    action(argument);
                }
                catch (Exception ex)
                {
                    ExceptionHandler.Handle(ex);
                }
            });
        }
    }
}
