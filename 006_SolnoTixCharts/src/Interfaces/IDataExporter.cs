/*
 * Exports the index range startIndex to endIndex of a report data source, either in general form
 * or to Excel.
 */
namespace SolnoTix.Charts.Interfaces
{
    public interface IDataExporter
    {
        void ExportData( IReportDataSource source, int startIndex, int endIndex );
        void ExportToExcel( IReportDataSource source, int startIndex, int endIndex );
    }
}
