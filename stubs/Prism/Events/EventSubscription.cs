// Stand-in for Prism.Core: Prism.Events.EventSubscription<TPayload>.
namespace Prism.Events
{
    using System;

    /// <summary>
    /// A subscription whose handler runs on the publisher's thread. Action and filter are held
    /// through delegate references, so a weakly held subscriber can be collected.
    /// </summary>
    public class EventSubscription<TPayload> : IEventSubscription
    {
        private readonly IDelegateReference _actionReference;
        private readonly IDelegateReference _filterReference;

        /// <summary>
        /// Creates the subscription from references to an <see cref="Action{TPayload}"/> and a
        /// <see cref="Predicate{TPayload}"/>.
        /// </summary>
        public EventSubscription(IDelegateReference actionReference, IDelegateReference filterReference)
        {
            if (actionReference == null)
            {
                throw new ArgumentNullException(nameof(actionReference));
            }

            if (!(actionReference.Target is Action<TPayload>))
            {
                throw new ArgumentException("The action reference must hold an Action<" + typeof(TPayload).Name + ">.", nameof(actionReference));
            }

            if (filterReference == null)
            {
                throw new ArgumentNullException(nameof(filterReference));
            }

            if (!(filterReference.Target is Predicate<TPayload>))
            {
                throw new ArgumentException("The filter reference must hold a Predicate<" + typeof(TPayload).Name + ">.", nameof(filterReference));
            }

            _actionReference = actionReference;
            _filterReference = filterReference;
        }

        /// <summary>
        /// Gets the subscriber's action, or null once it has been collected.
        /// </summary>
        public Action<TPayload> Action => (Action<TPayload>)_actionReference.Target;

        /// <summary>
        /// Gets the filter, or null once it has been collected.
        /// </summary>
        public Predicate<TPayload> Filter => (Predicate<TPayload>)_filterReference.Target;

        /// <inheritdoc />
        public SubscriptionToken SubscriptionToken { get; set; }

        /// <summary>
        /// Gets the handler that subscriptions hand a subscriber's exception to.
        /// </summary>
        protected SubscriptionExceptionHandler ExceptionHandler => SubscriptionExceptionHandler.Default;

        /// <inheritdoc />
        public virtual Action<object[]> GetExecutionStrategy()
        {
            var action = Action;
            var filter = Filter;
            if (action == null || filter == null)
            {
                return null;
            }

            return arguments =>
            {
                var argument = default(TPayload);
                if (arguments != null && arguments.Length > 0 && arguments[0] != null)
                {
                    argument = (TPayload)arguments[0];
                }

                if (filter(argument))
                {
                    InvokeAction(action, argument);
                }
            };
        }

        /// <summary>
        /// Runs the action with the payload, here synchronously.
        /// </summary>
        public virtual void InvokeAction(Action<TPayload> action, TPayload argument)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            action(argument);
        }
    }
}
