/*
 * Lists the five target formats an export can use: Excel, Word, PDF, CSV, HTML.
 */
namespace SolnoTix.Controls.GridView
{
    public enum ExportFormat { Excel, Word, Pdf, Csv, Html }
}
