using SolnoTix.Services.Queues;

namespace IxneDor.Interfaces.Localization
{
    /// <summary>
    /// The queue of background tasks; a request processor takes them off one after another.
    /// </summary>
    public interface ITaskQueue : IRequestQueue
    {
    }
}
