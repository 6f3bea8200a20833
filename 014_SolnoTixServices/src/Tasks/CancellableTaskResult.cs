namespace SolnoTix.Services.Tasks
{
    /// <summary>
    /// How a task that can be cancelled ended: the error text when it failed, and whether it was
    /// cancelled.
    /// </summary>
    public class CancellableTaskResult
    {
        public CancellableTaskResult(string error, bool isCanceled)
        {
            Error = error;
            IsCanceled = isCanceled;
        }

        /// <summary>
        /// Null or empty when the task succeeded.
        /// </summary>
        public string Error { get; }

        public bool IsCanceled { get; }
    }
}
