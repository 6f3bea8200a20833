namespace IxneDor.Tasks
{
    using System.Threading.Tasks;

    /// <summary>
    /// Task helpers.
    /// </summary>
    public static class TaskHelper
    {
        /// <summary>
        /// A task that has already finished, for async members that have nothing to wait for.
        /// </summary>
        public static Task CompletedTask => Task.CompletedTask;
    }
}
