using System.Threading;

namespace IxneDor.Logging
{
    /// <summary>
    /// Queues work to the thread pool.
    /// </summary>
    public interface IThreadPool
    {
        /// <summary>
        /// Queues the callback to run on a pool thread.
        /// </summary>
        void QueueUserWorkItem(WaitCallback callback);
    }
}
