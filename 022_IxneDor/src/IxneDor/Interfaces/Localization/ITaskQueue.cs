using SolnoTix.Services.Queues;

namespace IxneDor.Interfaces.Localization
{
    /// <summary>
    /// The queue of the application's background tasks, run one after another by the tasks
    /// processor.
    /// </summary>
    public interface ITaskQueue : IRequestQueue
    {
    }
}
