/*
 * Adapter with one simple account table. Subscribe builds the table through CreateTableSimple and
 * stores the client's key. Unsubscribe only clears the stored key and the flag, without calling
 * the client. SubscribedKeys always yields exactly one element, which is null before subscribing.
 */
using System.Collections.Generic;
using SolnoTix.Services.Streaming.Streamers;
using Lightstreamer.DotNet.Client;

namespace SolnoTix.Services.Streaming.Adapters
{
    public class SingleSubscriptionAdapter : DataAdapter
    {
        private SubscribedTableKey _subscribedTableKey;

        public override IEnumerable<SubscribedTableKey> SubscribedKeys
        {
            get { yield return _subscribedTableKey; }
        }

        public SingleSubscriptionAdapter(string connectionAdapter, string key, ListenerBase listener) : base(connectionAdapter, key, listener)
        {
        }

        public override void Subscribe()
        {
            // Cleared first so that a throwing Subscribe leaves the flag false.
            IsSubscribed = false;
            _subscribedTableKey = Subscribe(CreateTableSimple());
            IsSubscribed = true;
        }

        public override void Unsubscribe()
        {
            _subscribedTableKey = null;
            IsSubscribed = false;
        }
    }
}
