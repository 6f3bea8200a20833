/*
 * A Prism pub-sub event carrying a plain EventArgs payload.
 */
using Prism.Events;

namespace SolnoTix.Services.Info
{
    public class UrlsChangedEvent: PubSubEvent<System.EventArgs>
    {
    }
}
