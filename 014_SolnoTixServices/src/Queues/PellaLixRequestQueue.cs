/*
 * Priority request queue that paces how quickly requests are taken out. Three FIFO queues hold
 * High, Normal and Low requests. Each dequeue first asks a rate limiter how long to wait and
 * sleeps that long. It then takes from the highest non-empty queue and records the take with the
 * limiter. The base class supplies the locking and the signalling of waiting consumers, and it
 * calls these overrides under its lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SolnoTix.Services.Queues.Requests;

namespace SolnoTix.Services.Queues
{
    public class PellaLixRequestQueue : RequestQueueBase
    {
        private readonly Queue<IRequest> _normalQueue = new Queue<IRequest>();
        private readonly Queue<IRequest> _lowQueue = new Queue<IRequest>();
        private readonly Queue<IRequest> _highQueue = new Queue<IRequest>();
        private readonly IRequestLimiter _limiter = new RequestLimiter();

        protected override void ClearQueue()
        {
            _highQueue.Clear();
            _normalQueue.Clear();
            _lowQueue.Clear();
        }

        protected override IRequest DequeueQueue()
        {
            // This runs under the base class lock, so Enqueue callers block while the thread
            // sleeps here.
            TimeSpan waitSpan = _limiter.GetWaitSpan();
            if (waitSpan.Ticks > 0)
            {
                Thread.Sleep(waitSpan);
            }

            IRequest invoked;
            if (_highQueue.Count > 0)
            {
                invoked = _highQueue.Dequeue();
            }
            else if (_normalQueue.Count > 0)
            {
                invoked = _normalQueue.Dequeue();
            }
            else
            {
                invoked = _lowQueue.Count > 0 ? _lowQueue.Dequeue() : null;
            }

            // Only real takes count toward the rate, so polling an empty queue does not use up the
            // allowance.
            if (invoked != null)
            {
                _limiter.RegisterInvoke();
            }

            return invoked;
        }

        protected override bool EnqueueRequest(IRequest request, RequestPriority priority)
        {
            // Measured before the insert, from the Normal and Low queues only; the base class
            // signals a waiting consumer when this is true.
            bool resultWasEmpty = _normalQueue.Count == 0 && _lowQueue.Count == 0;
            switch (priority)
            {
                case RequestPriority.Low:
                    _lowQueue.Enqueue(request);
                    break;
                case RequestPriority.Normal:
                    _normalQueue.Enqueue(request);
                    break;
                case RequestPriority.High:
                    _highQueue.Enqueue(request);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("priority");
            }
            return resultWasEmpty;
        }
    }
}
