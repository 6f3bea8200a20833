/*
 * Implements IPriceStreamerAdapter with no behaviour of its own. It reports no subscribed keys,
 * and every subscribe and unsubscribe call, whether whole-table or per market id, returns at once.
 * It still hands STREAMINGALL, PRICES and a NullEventListener to the DataAdapter base, and it
 * declares MERGE mode with a required snapshot, the same settings a working price adapter would
 * pass on.
 */
using System.Collections.Generic;
using System.Linq;

using Lightstreamer.DotNet.Client;
using SolnoTix.Services.Markets;

namespace SolnoTix.Services.Streaming.Adapters
{
    public class NullPriceStreamerAdapter : DataAdapter, IPriceStreamerAdapter
    {
        protected override string Mode => "MERGE";

        protected override bool IsSnapshotRequired => true;

        public NullPriceStreamerAdapter()
            : base("STREAMINGALL", "PRICES", new NullEventListener())
        {
        }

        /// <summary>
        /// Always empty, so callers that enumerate subscriptions find none.
        /// </summary>
        public override IEnumerable<SubscribedTableKey> SubscribedKeys => Enumerable.Empty<SubscribedTableKey>();

        public override void Subscribe()
        {
            // nothing here
        }

        public override void Unsubscribe()
        {
            // nothing here
        }

        public void Subscribe(int marketId)
        {
            // nothing here
        }


        public void Subscribe(IEnumerable<int> marketIds)
        {
            // nothing here
        }

        public void Unsubscribe(int marketId)
        {
            // nothing here
        }

        public void Unsubscribe(IEnumerable<int> marketIds)
        {
            // nothing here
        }
    }
}
