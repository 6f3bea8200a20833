/*
 * Produces the header strings for a report data source; the flag shares its name with
 * IReportStrategy.AddTriggerPrefix.
 */
using SolnoTix.Charts.Interfaces;
using System.Collections.Generic;

namespace SolnoTix.UI.Business.BarData.DataExporter
{
    public interface IReportHeaderBuilder
    {
        IEnumerable<string> GetHeaders(IReportDataSource source, bool addTriggerPrefix);
    }
}
