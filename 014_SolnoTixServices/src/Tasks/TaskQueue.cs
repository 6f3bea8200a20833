namespace SolnoTix.Services.Tasks
{
    using IxneDor.Interfaces.Localization;
    using SolnoTix.Services.Queues;

    /// <summary>
    /// The background tasks' queue: first in, first out, as the single-thread request queue.
    /// </summary>
    public class TaskQueue : SingleThreadRequestQueue, ITaskQueue
    {
    }
}
