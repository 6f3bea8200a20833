// Stand-in for Prism.Core: Prism.Events.BackgroundEventSubscription<TPayload>.
namespace Prism.Events
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// A subscription whose handler runs on a thread-pool thread.
    /// </summary>
    public class BackgroundEventSubscription<TPayload> : EventSubscription<TPayload>
    {
        /// <summary>
        /// Creates the subscription.
        /// </summary>
        public BackgroundEventSubscription(IDelegateReference actionReference, IDelegateReference filterReference)
            : base(actionReference, filterReference)
        {
        }

        /// <summary>
        /// Starts the action on the thread pool; the publisher does not wait for it.
        /// </summary>
        public override void InvokeAction(Action<TPayload> action, TPayload argument)
        {
            Task.Run(() => action(argument));
        }
    }
}
