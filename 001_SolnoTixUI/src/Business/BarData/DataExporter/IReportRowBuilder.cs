/*
 * Turns one bar of a report data source, chosen by index, into a ReportDataRow.
 */
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.UI.Business.BarData.DataExporter
{
    public interface IReportRowBuilder
    {
        ReportDataRow GetReportDataRow(IReportDataSource source, int barIndex);
    }
}
