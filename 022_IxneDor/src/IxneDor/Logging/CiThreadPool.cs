using System.Threading;

namespace IxneDor.Logging
{
    /// <summary>
    /// <see cref="IThreadPool"/> over the process thread pool.
    /// </summary>
    public class CiThreadPool : IThreadPool
    {
        /// <summary>
        /// Queues the callback on the process thread pool.
        /// </summary>
        public void QueueUserWorkItem(WaitCallback callback)
        {
            ThreadPool.QueueUserWorkItem(callback);
        }
    }
}
