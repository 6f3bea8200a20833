/*
 * Runs the four machine-wide checks in a fixed order: IP configuration, public IP, route table,
 * then TCP connections. Each report is collected in one fresh Tools instance. After each of the
 * first three checks IncreaseStep reports progress, or, if cancellation was requested, makes the
 * task return only the reports gathered so far.
 */
using IxneDor.Logging;

namespace SolnoTix.Services.Diagnostics.Tasks
{
    public class CommonNetStatisticsTask : DiagnosticTask
    {
        public CommonNetStatisticsTask(ILogger loggerFacade) : base(loggerFacade)
        {
        }

        protected override string[] GetResult()
        {
            var tool = new Diagnostics.Tools();
            tool.GetIPConfig();
            if (IncreaseStep())
            {
                return tool.Output.ToArray();
            }
            tool.GetPublicIPInfo();
            if (IncreaseStep())
            {
                return tool.Output.ToArray();
            }
            tool.GetRouteTable();
            if (IncreaseStep())
            {
                return tool.Output.ToArray();
            }
            tool.GetNetstat();

            return tool.Output.ToArray();
        }
    }
}
