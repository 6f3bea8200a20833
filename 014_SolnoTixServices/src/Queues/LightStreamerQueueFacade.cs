/*
 * Turns market subscribe and unsubscribe calls, for one id or an array of ids, into request
 * objects and puts them on the queue injected under the name SingleThreadRequestQueue. Each
 * request is taken from the container, given its ids and enqueued at Normal priority. The calls
 * return at once, and the streamer work happens later on whatever thread drains that queue.
 */
using IxneDor.Interfaces;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Queues.Requests;
using LightInject;

namespace SolnoTix.Services.Queues
{
    public class LightStreamerQueueFacade : ILightStreamerQueueFacade
    {
        private readonly IRequestQueue _lightStreamerQueue;
        private readonly IContainer _container;

        public LightStreamerQueueFacade([Inject("SingleThreadRequestQueue")] IRequestQueue lightStreamerQueue, IContainer container)
        {
            _lightStreamerQueue = lightStreamerQueue;
            _container = container;
        }

        public void SubscribeMarket(int id)
        {
            SubscribeMarketRequest request = _container.GetInstance<SubscribeMarketRequest>();
            // The id lives on the request object itself, so it must be set before Enqueue; once
            // queued, the request may run on another thread at any time.
            request.MarketId = id;
            _lightStreamerQueue.Enqueue(request, RequestPriority.Normal);
        }

        public void UnsubscribeMarket(int id)
        {
            UnSubscribeMarketRequest request = _container.GetInstance<UnSubscribeMarketRequest>();
            request.MarketId = id;
            _lightStreamerQueue.Enqueue(request, RequestPriority.Normal);
        }

        public void SubscribeMarkets(int[] ids)
        {
            SubscribeMarketsRequest request = _container.GetInstance<SubscribeMarketsRequest>();
            // The array is stored by reference, so changes the caller makes to it before the
            // request runs will be seen by the request.
            request.Markets = ids;
            _lightStreamerQueue.Enqueue(request, RequestPriority.Normal);
        }

        public void UnsubscribeMarkets(int[] ids)
        {
            UnSubscribeMarketsRequest request = _container.GetInstance<UnSubscribeMarketsRequest>();
            request.MarketIds = ids;
            _lightStreamerQueue.Enqueue(request, RequestPriority.Normal);
        }
    }
}
