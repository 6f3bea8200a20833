// Stand-in for Prism.Core: Prism.Events.EventBase.
namespace Prism.Events
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    /// <summary>
    /// Holds an event's subscriptions and delivers a publish to each living one.
    /// </summary>
    public abstract class EventBase
    {
        private readonly List<IEventSubscription> _subscriptions = new List<IEventSubscription>();

        /// <summary>
        /// Gets or sets the UI context that UIThread subscriptions post to; the aggregator sets it.
        /// </summary>
        public SynchronizationContext SynchronizationContext { get; set; }

        /// <summary>
        /// Gets the subscriptions; lock on the collection while using it.
        /// </summary>
        protected ICollection<IEventSubscription> Subscriptions => _subscriptions;

        /// <summary>
        /// Adds a subscription and gives it a token.
        /// </summary>
        protected virtual SubscriptionToken InternalSubscribe(IEventSubscription eventSubscription)
        {
            if (eventSubscription == null)
            {
                throw new ArgumentNullException(nameof(eventSubscription));
            }

            eventSubscription.SubscriptionToken = new SubscriptionToken(Unsubscribe);
            lock (Subscriptions)
            {
                Subscriptions.Add(eventSubscription);
            }

            return eventSubscription.SubscriptionToken;
        }

        /// <summary>
        /// Delivers the arguments to every living subscription, dropping the dead ones first.
        /// </summary>
        protected virtual void InternalPublish(params object[] arguments)
        {
            foreach (var execute in PruneAndReturnStrategies())
            {
                execute(arguments);
            }
        }

        /// <summary>
        /// Removes the subscription with the given token.
        /// </summary>
        public virtual void Unsubscribe(SubscriptionToken token)
        {
            lock (Subscriptions)
            {
                var subscription = Subscriptions.FirstOrDefault(s => s.SubscriptionToken == token);
                if (subscription != null)
                {
                    Subscriptions.Remove(subscription);
                }
            }
        }

        /// <summary>
        /// Tells whether a subscription with the given token is held.
        /// </summary>
        public virtual bool Contains(SubscriptionToken token)
        {
            lock (Subscriptions)
            {
                return Subscriptions.Any(s => s.SubscriptionToken == token);
            }
        }

        /// <summary>
        /// Drops subscriptions whose subscriber has been collected.
        /// </summary>
        public virtual void Prune()
        {
            PruneAndReturnStrategies();
        }

        private List<Action<object[]>> PruneAndReturnStrategies()
        {
            var strategies = new List<Action<object[]>>();
            lock (Subscriptions)
            {
                for (var i = _subscriptions.Count - 1; i >= 0; i--)
                {
                    var strategy = _subscriptions[i].GetExecutionStrategy();
                    if (strategy == null)
                    {
                        _subscriptions.RemoveAt(i);
                    }
                    else
                    {
                        strategies.Insert(0, strategy);
                    }
                }
            }

            return strategies;
        }
    }
}
