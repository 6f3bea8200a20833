// Stand-in for Prism.Core: Prism.Events.IEventSubscription.
namespace Prism.Events
{
    using System;

    /// <summary>
    /// One subscription held by an event.
    /// </summary>
    public interface IEventSubscription
    {
        /// <summary>
        /// Gets or sets the token that identifies the subscription.
        /// </summary>
        SubscriptionToken SubscriptionToken { get; set; }

        /// <summary>
        /// Returns the action that delivers a publish to the subscriber, or null when the
        /// subscriber is gone.
        /// </summary>
        Action<object[]> GetExecutionStrategy();
    }
}
