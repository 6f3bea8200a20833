/*
 * A ToolTask that pings every domain in Tools.Domains in turn.
 */
using IxneDor.Logging;

namespace SolnoTix.Services.Diagnostics.Tasks
{
    public class PingTask : ToolTask
    {
        public PingTask(ILogger loggerFacade) : base(loggerFacade,
            (t, d) =>
            {
                t.GetPing(d);
            })
        {
        }
    }
}
