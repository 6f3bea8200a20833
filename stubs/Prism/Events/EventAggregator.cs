// Stand-in for Prism.Core: Prism.Events.EventAggregator.
namespace Prism.Events
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// Hands out one event object per event type; each event gets the synchronization context of
    /// the thread the aggregator was made on, for UIThread subscriptions.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();
        private readonly SynchronizationContext _syncContext = SynchronizationContext.Current;

        /// <summary>
        /// Creates the aggregator, capturing the current synchronization context.
        /// </summary>
        public EventAggregator()
        {
            if (_syncContext != null && SubscriptionExceptionHandler.Default.Context == null)
            {
                SubscriptionExceptionHandler.Default.Context = _syncContext;
            }
        }

        /// <inheritdoc />
        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out var existing))
                {
                    existing = new TEventType { SynchronizationContext = _syncContext };
                    _events[typeof(TEventType)] = existing;
                }

                return (TEventType)existing;
            }
        }
    }
}
