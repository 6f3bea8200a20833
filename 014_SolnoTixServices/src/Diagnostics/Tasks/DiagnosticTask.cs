/*
 * Base class for diagnostic requests that produce an array of report strings, adding cancellation,
 * progress and completion signalling on top of RequestBase. A task can end by being cancelled
 * before it starts, by a result, or by an error. Each of these paths calls EndTask, which signals
 * the optional CountdownEvent so a caller can wait for a whole batch of tasks.
 */
using System;
using System.Threading;
using IxneDor.Logging;
using SolnoTix.Services.Queues.Requests;

namespace SolnoTix.Services.Diagnostics.Tasks
{
    public abstract class DiagnosticTask : RequestBase<string[]>, IDiagnosticTask
    {
        public Action ChangeProgressCallback { get; set; }
        public CountdownEvent CountdownEvent { get; set; }

        public CancellationToken CancellationToken { get; set; }

        private bool IsCanceled => CancellationToken.IsCancellationRequested;

        public string[] Result { get; private set; }

        protected DiagnosticTask(ILogger loggerFacade) : base(loggerFacade)
        {
            
        }

        protected override void Execute()
        {
            if (IsCanceled)
            {
                EndTask();
                return;
            }
            base.Execute();
        }

        /// <summary>
        /// Returns true when cancellation is requested, telling the caller to stop and return
        /// partial output. Otherwise it passes ChangeProgressCallback to Invoke and returns false.
        /// </summary>
        protected bool IncreaseStep()
        {
            if (IsCanceled)
            {
                return true;
            }
            Invoke(ChangeProgressCallback);

            return false;
        }

        protected override void HandleResult(string[] result)
        {
            base.HandleResult(result);
            Result = result;
            EndTask();
        }

        protected override void HandleError(Exception ex)
        {
            base.HandleError(ex);
            EndTask();
        }

        private void EndTask()
        {
            CountdownEvent?.Signal();
        }
    }

}
