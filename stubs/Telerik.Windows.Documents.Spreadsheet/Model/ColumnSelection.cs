// Stand-in for Telerik Document Processing (Telerik.Windows.Documents.Spreadsheet): a selected column of a worksheet.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    /// <summary>
    /// A column of a worksheet.
    /// </summary>
    public class ColumnSelection
    {
        private readonly Worksheet worksheet;

        private readonly int index;

        internal ColumnSelection(Worksheet worksheet, int index)
        {
            this.worksheet = worksheet;
            this.index = index;
        }

        /// <summary>
        /// Makes the column as wide as its content.
        /// </summary>
        public void AutoFitWidth() => this.worksheet.AutoFitColumns.Add(this.index);
    }
}
