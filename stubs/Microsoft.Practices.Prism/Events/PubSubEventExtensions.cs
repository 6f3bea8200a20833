// Stand-in for Prism 4: the Subscribe overloads that take Microsoft.Practices.Prism.Events.ThreadOption,
// for every event of either generation (a Prism 4 caller may subscribe to a Prism.Events event).
namespace Microsoft.Practices.Prism.Events
{
    using System;

    using global::Prism.Events;

    /// <summary>
    /// Subscribe with the Prism 4 thread option.
    /// </summary>
    public static class PubSubEventExtensions
    {
        /// <summary>
        /// Subscribes on the given thread, holding the subscriber weakly.
        /// </summary>
        public static SubscriptionToken Subscribe<TPayload>(this PubSubEvent<TPayload> @event, Action<TPayload> action, ThreadOption threadOption)
        {
            return @event.Subscribe(action, (global::Prism.Events.ThreadOption)threadOption, false, null);
        }

        /// <summary>
        /// Subscribes on the given thread.
        /// </summary>
        public static SubscriptionToken Subscribe<TPayload>(this PubSubEvent<TPayload> @event, Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            return @event.Subscribe(action, (global::Prism.Events.ThreadOption)threadOption, keepSubscriberReferenceAlive, null);
        }

        /// <summary>
        /// Subscribes on the given thread; only payloads the filter accepts reach the action.
        /// </summary>
        public static SubscriptionToken Subscribe<TPayload>(this PubSubEvent<TPayload> @event, Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            return @event.Subscribe(action, (global::Prism.Events.ThreadOption)threadOption, keepSubscriberReferenceAlive, filter);
        }
    }
}
