/*
 * Base for request queues that lets one consumer block until work arrives. Subclasses store the
 * requests. This class wraps their enqueue, dequeue and clear in one lock and uses a manual-reset
 * event to wake a waiting consumer.
 */
using System;
using System.Threading;
using SolnoTix.Services.Queues.Requests;

namespace SolnoTix.Services.Queues
{
    public abstract class RequestQueueBase : IRequestQueue
    {
        protected object SyncRoot { get; } = new object();

        protected ManualResetEventSlim AutoResetEvent { get; } = new ManualResetEventSlim();

        public void Clear()
        {
            lock (SyncRoot)
            {
                ClearQueue();
            }
        }

        protected abstract void ClearQueue();

        public void Wakeup()
        {
            AutoResetEvent.Set();
        }

        public void Enqueue(IRequest request, RequestPriority priority = RequestPriority.Normal)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            bool wasEmpty;
            lock (SyncRoot)
            {
                wasEmpty = EnqueueRequest(request, priority);
            }

            // Signals only when the subclass reports it was empty; if requests were already
            // waiting, the consumer would find them without blocking.
            if (wasEmpty)
            {
                AutoResetEvent.Set();
            }
        }

        public IRequest Dequeue()
        {
            IRequest request = DequeueImpl();
            if (request != null)
            {
                return request;
            }
            // On an empty queue, blocks until Enqueue or Wakeup sets the event, then resets it and
            // tries once more. The result can still be null, for example after Wakeup.
            AutoResetEvent.Wait();

            AutoResetEvent.Reset();
            return DequeueImpl();
        }

        private IRequest DequeueImpl()
        {
            lock (SyncRoot)
            {
                return DequeueQueue();
            }
        }

        protected abstract IRequest DequeueQueue();

        protected abstract bool EnqueueRequest(IRequest request, RequestPriority priority);
    }
}
