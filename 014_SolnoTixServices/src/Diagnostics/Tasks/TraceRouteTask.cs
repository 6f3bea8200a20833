/*
 * A ToolTask that traces the route to every domain in Tools.Domains.
 */
using IxneDor.Logging;

namespace SolnoTix.Services.Diagnostics.Tasks
{
    public class TraceRouteTask : ToolTask
    {
        public TraceRouteTask(ILogger loggerFacade) : base(loggerFacade, (t, d) =>
        {
            t.GetTraceRoute(d);
        })
        {

        }
    }
}
