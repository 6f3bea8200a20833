namespace SolnoTix.Services.Queues.Requests
{
    /// <summary>
    /// Which of a queue's lanes a request waits in.
    /// </summary>
    public enum RequestPriority
    {
        Low,
        Normal,
        High,

        /// <summary>
        /// Started by the user and waited for in the UI.
        /// </summary>
        UiInitiated,
    }
}
