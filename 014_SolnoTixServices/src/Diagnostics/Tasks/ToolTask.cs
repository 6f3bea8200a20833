/*
 * Runs one per-domain check, given as an action on a Tools instance, over every entry of
 * Tools.Domains in order, and reports progress after each domain. When cancellation is seen,
 * GetResult stops and returns the reports collected so far, so a cancelled run yields a shorter
 * array.
 */
using System;
using IxneDor.Logging;

namespace SolnoTix.Services.Diagnostics.Tasks
{
    public class ToolTask : DiagnosticTask
    {
        private readonly Action<Diagnostics.Tools, string> _toolAction;

        public ToolTask(ILogger loggerFacade, Action<Diagnostics.Tools, string> toolAction) : base(loggerFacade)
        {
            _toolAction = toolAction;
        }

        protected override string[] GetResult()
        {
            var tool = new Diagnostics.Tools();
            foreach (var domain in Diagnostics.Tools.Domains)
            {
                _toolAction(tool, domain);
                if (IncreaseStep())
                {
                    return tool.Output.ToArray();
                }
            }

            return tool.Output.ToArray();
        }
    }
}
