/*
 * Provides a listener with an empty schema whose update handler ignores every update, for places
 * that need a listener but handle no data.
 */
using System.Collections.Generic;
using System.Linq;

using SolnoTix.Services.Streaming.Streamers;

using Lightstreamer.DotNet.Client;

namespace SolnoTix.Services.Streaming.Adapters
{
    public class NullEventListener : ListenerBase
    {
        /// <summary>
        /// With no field names in the schema, no fields are requested or read.
        /// </summary>
        public override IEnumerable<string> Schema => Enumerable.Empty<string>();

        protected override void OnUpdate(int itemPosition, string itemName, IUpdateInfo update)
        {
            // do nothing here
        }
    }
}
