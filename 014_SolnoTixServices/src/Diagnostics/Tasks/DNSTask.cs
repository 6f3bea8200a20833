/*
 * A ToolTask that runs a DNS lookup for every domain in Tools.Domains.
 */
using IxneDor.Logging;

namespace SolnoTix.Services.Diagnostics.Tasks
{
    public class DNSTask : ToolTask
    {
        public DNSTask(ILogger loggerFacade) : base(loggerFacade, (t, d) =>
        {
            t.GetDNS(d);
        })
        {
          
        }   
    }
}
