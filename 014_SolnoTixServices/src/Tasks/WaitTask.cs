namespace SolnoTix.Services.Tasks
{
    using System.Threading;
    using IxneDor.Logging;

    /// <summary>
    /// A queued task that waits until all its handles are signalled, then reports (with a null
    /// result), so that work queued after several tasks runs when they have all ended.
    /// </summary>
    public class WaitTask : RequestBase<object>
    {
        public WaitTask(ILogger loggerFacade)
            : base(loggerFacade)
        {
        }

        /// <summary>
        /// The handles to wait for; none means no wait.
        /// </summary>
        public WaitHandle[] Handlers { get; set; }

        protected override object GetResult()
        {
            if (Handlers != null)
            {
                foreach (var handle in Handlers)
                {
                    handle.WaitOne();
                }
            }

            return null;
        }
    }
}
