using SolnoTix.Services.Queues.Requests;

namespace SolnoTix.Services.Queues
{
    /// <summary>
    /// Requests waiting for a request processor.
    /// </summary>
    public interface IRequestQueue
    {
        void Enqueue(IRequest request, RequestPriority priority = RequestPriority.Normal);

        /// <summary>
        /// The next request; waits while the queue is empty and returns null when woken without one.
        /// </summary>
        IRequest Dequeue();

        /// <summary>
        /// Drops every waiting request.
        /// </summary>
        void Clear();

        /// <summary>
        /// Releases a Dequeue that is waiting.
        /// </summary>
        void Wakeup();
    }
}
