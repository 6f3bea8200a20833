// Stand-in for Prism.Core: Prism.Events.SubscriptionToken.
namespace Prism.Events
{
    using System;

    /// <summary>
    /// Identifies one subscription to an event; disposing it unsubscribes.
    /// </summary>
    public class SubscriptionToken : IEquatable<SubscriptionToken>, IDisposable
    {
        private readonly Guid _token = Guid.NewGuid();
        private Action<SubscriptionToken> _unsubscribeAction;

        /// <summary>
        /// Creates a token that calls the given action when disposed.
        /// </summary>
        public SubscriptionToken(Action<SubscriptionToken> unsubscribeAction)
        {
            _unsubscribeAction = unsubscribeAction;
        }

        /// <summary>
        /// Tokens are equal when they stand for the same subscription.
        /// </summary>
        public bool Equals(SubscriptionToken other)
        {
            return other != null && _token.Equals(other._token);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj) || Equals(obj as SubscriptionToken);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return _token.GetHashCode();
        }

        /// <summary>
        /// Removes the subscription from its event, once.
        /// </summary>
        public void Dispose()
        {
            var action = _unsubscribeAction;
            _unsubscribeAction = null;
            action?.Invoke(this);
        }
    }
}
