/*
 * Declares building a report from a data source through a strategy, between two indices.
 */
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.UI.Business.BarData.DataExporter
{
    public interface IReportBuilder
    {
        void BuildReport(IReportDataSource source, IReportStrategy strategy, int startIndex, int endIndex);
    }
}
