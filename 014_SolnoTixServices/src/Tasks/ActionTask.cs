namespace SolnoTix.Services.Tasks
{
    using System;
    using IxneDor.Logging;

    /// <summary>
    /// Runs an action as a queued task, off the caller's thread.
    /// </summary>
    public class ActionTask : RequestBase<object>
    {
        private readonly Action _action;

        public ActionTask(ILogger loggerFacade, Action action)
            : base(loggerFacade)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            _action = action;
        }

        protected override object GetResult()
        {
            _action();
            return null;
        }
    }
}
