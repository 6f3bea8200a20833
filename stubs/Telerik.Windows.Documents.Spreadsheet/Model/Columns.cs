// Stand-in for Telerik Document Processing (Telerik.Windows.Documents.Spreadsheet): the columns of a worksheet.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    /// <summary>
    /// The columns of a worksheet.
    /// </summary>
    public class Columns
    {
        private readonly Worksheet worksheet;

        internal Columns(Worksheet worksheet)
        {
            this.worksheet = worksheet;
        }

        /// <summary>
        /// The column at a 0-based index.
        /// </summary>
        public ColumnSelection this[int index] => new ColumnSelection(this.worksheet, index);
    }
}
