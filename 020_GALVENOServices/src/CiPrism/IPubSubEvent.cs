/*
 * Declares a publish/subscribe event that carries a TPayload, using Prism's thread options and
 * subscription tokens, so code can depend on an interface rather than on a concrete event class.
 */
namespace GALVENO.Services.CiPrism
{
    using System;

    using Prism.Events;

    public interface IPubSubEvent<TPayload>
    {
        bool Contains(Action<TPayload> subscriber);
        void Publish(TPayload payload);
        SubscriptionToken Subscribe(Action<TPayload> action);
        SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption);
        SubscriptionToken Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive);
        SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive);
        SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter);
        /// <summary>
        /// Takes the delegate that was subscribed, not the token that Subscribe returned.
        /// </summary>
        void Unsubscribe(Action<TPayload> subscriber);
    }
}
