namespace GALVENO.Services.CiPrism
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Prism.Events;

    /// <summary>
    /// Prism's PubSubEvent whose subscriptions catch the handler's exceptions (see the Ci*Subscription
    /// classes), plus subscribing of handlers that return a task.
    /// </summary>
    public class CiPubSubEvent<TPayload> : PubSubEvent<TPayload>, IPubSubEvent<TPayload>
    {
        /// <summary>
        /// The token of each task handler, so that UnsubscribeTask finds the wrapper it subscribed.
        /// </summary>
        private readonly Dictionary<Func<TPayload, Task>, SubscriptionToken> _taskSubscriptions =
            new Dictionary<Func<TPayload, Task>, SubscriptionToken>();

        /// <summary>
        /// Same choice of subscription as Prism's, but with the exception-catching Ci subscriptions.
        /// </summary>
        public override SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            IDelegateReference actionReference = new DelegateReference(action, keepSubscriberReferenceAlive);
            IDelegateReference filterReference = filter != null
                ? new DelegateReference(filter, keepSubscriberReferenceAlive)
                : new DelegateReference(new Predicate<TPayload>(payload => true), true);

            EventSubscription<TPayload> subscription;
            switch (threadOption)
            {
                case ThreadOption.BackgroundThread:
                    subscription = new CiBackgroundEventSubscription<TPayload>(actionReference, filterReference);
                    break;
                case ThreadOption.UIThread:
                    if (this.SynchronizationContext == null)
                    {
                        throw new InvalidOperationException("To use the UIThread option for subscribing, the EventAggregator must be constructed on the UI thread.");
                    }

                    subscription = new CiDispatcherEventSubscription<TPayload>(actionReference, filterReference, this.SynchronizationContext);
                    break;
                default:
                    subscription = new CiEventSubscription<TPayload>(actionReference, filterReference);
                    break;
            }

            return this.InternalSubscribe(subscription);
        }

        /// <summary>
        /// Subscribes a handler that returns a task, on the publisher's thread.
        /// </summary>
        public SubscriptionToken SubscribeTask(Func<TPayload, Task> action)
        {
            return this.SubscribeTask(action, ThreadOption.PublisherThread);
        }

        /// <summary>
        /// Subscribes a handler that returns a task. The handler is held strongly until
        /// UnsubscribeTask; a fault of its task is rethrown on the thread the handler was started on.
        /// Subscribing the same handler twice keeps one subscription.
        /// </summary>
        public SubscriptionToken SubscribeTask(Func<TPayload, Task> action, ThreadOption threadOption)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            lock (this._taskSubscriptions)
            {
                SubscriptionToken token;
                if (this._taskSubscriptions.TryGetValue(action, out token))
                {
                    return token;
                }

                token = this.Subscribe(async payload => await action(payload).ConfigureAwait(true), threadOption, true);
                this._taskSubscriptions.Add(action, token);
                return token;
            }
        }

        /// <summary>
        /// Removes a handler subscribed with SubscribeTask; does nothing for an unknown handler.
        /// </summary>
        public void UnsubscribeTask(Func<TPayload, Task> action)
        {
            SubscriptionToken token;
            lock (this._taskSubscriptions)
            {
                if (action == null || !this._taskSubscriptions.TryGetValue(action, out token))
                {
                    return;
                }

                this._taskSubscriptions.Remove(action);
            }

            this.Unsubscribe(token);
        }
    }
}
