// Stand-in for Telerik Document Processing (Telerik.Windows.Documents.Spreadsheet): a number format of cells.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    /// <summary>
    /// A number format string, as Excel writes it ("0.00%", "@" for text...).
    /// </summary>
    public class CellValueFormat
    {
        /// <summary>
        /// Creates the format.
        /// </summary>
        public CellValueFormat(string formatString)
        {
            this.FormatString = formatString;
        }

        /// <summary>
        /// The format string.
        /// </summary>
        public string FormatString { get; }
    }
}
