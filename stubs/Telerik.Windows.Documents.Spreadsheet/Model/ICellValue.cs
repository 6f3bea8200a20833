// Stand-in for Telerik Document Processing (Telerik.Windows.Documents.Spreadsheet): a value of a cell.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    /// <summary>
    /// A typed cell value.
    /// </summary>
    public interface ICellValue
    {
        /// <summary>
        /// The value written to the file.
        /// </summary>
        object RawValue { get; }
    }
}
