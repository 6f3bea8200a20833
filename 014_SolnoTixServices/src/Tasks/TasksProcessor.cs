namespace SolnoTix.Services.Tasks
{
    using GALVENO.Services;
    using IxneDor.Interfaces.Localization;
    using SolnoTix.Services.Queues;

    /// <summary>
    /// Runs the application's background tasks (the task queue) one after another on its own
    /// thread.
    /// </summary>
    public class TasksProcessor : RequestProcessor
    {
        public TasksProcessor(ITaskQueue taskQueue, IRequestProcessorLogger logger, IDispatcher dispatcher)
            : base(taskQueue, logger, dispatcher)
        {
        }
    }
}
