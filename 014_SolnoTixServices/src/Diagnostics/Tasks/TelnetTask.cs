/*
 * A ToolTask that tries a TCP connection to every domain in Tools.Domains.
 */
using IxneDor.Logging;

namespace SolnoTix.Services.Diagnostics.Tasks
{
    public class TelnetTask : ToolTask
    {
        public TelnetTask(ILogger loggerFacade) : base(loggerFacade, (t, d) =>
        {
            t.GetTelnet(d);
        })
        {
        }
    }
}
