/*
 * Plain FIFO request queue that ignores priority, so requests run strictly in arrival order.
 * EnqueueRequest reports whether the queue was empty before the insert, which tells the base class
 * to wake a waiting consumer.
 */
using System.Collections.Generic;
using SolnoTix.Services.Queues.Requests;

namespace SolnoTix.Services.Queues
{
    public class SingleThreadRequestQueue : RequestQueueBase
    {
        private readonly Queue<IRequest> _queue = new Queue<IRequest>();

        protected override void ClearQueue()
        {
            _queue.Clear();
        }

        protected override bool EnqueueRequest(IRequest request, RequestPriority priority)
        {
            bool resultWasEmpty = _queue.Count == 0;
            _queue.Enqueue(request);
            return resultWasEmpty;
        }

        protected override IRequest DequeueQueue()
        {
            return _queue.Count > 0 ? _queue.Dequeue() : null;
        }
    }
}
