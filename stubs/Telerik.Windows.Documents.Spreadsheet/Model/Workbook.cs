// Stand-in for Telerik Document Processing (Telerik.Windows.Documents.Spreadsheet): a spreadsheet document.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    /// <summary>
    /// A workbook of sheets.
    /// </summary>
    public class Workbook
    {
        /// <summary>
        /// The sheets.
        /// </summary>
        public WorksheetCollection Worksheets { get; } = new WorksheetCollection();
    }
}
