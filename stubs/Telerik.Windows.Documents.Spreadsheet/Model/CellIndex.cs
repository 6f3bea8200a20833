// Stand-in for Telerik Document Processing (Telerik.Windows.Documents.Spreadsheet): a cell's row and column.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    /// <summary>
    /// A 0-based row and column.
    /// </summary>
    public struct CellIndex
    {
        /// <summary>
        /// Creates the index.
        /// </summary>
        public CellIndex(int rowIndex, int columnIndex)
        {
            this.RowIndex = rowIndex;
            this.ColumnIndex = columnIndex;
        }

        /// <summary>
        /// 0-based row.
        /// </summary>
        public int RowIndex { get; }

        /// <summary>
        /// 0-based column.
        /// </summary>
        public int ColumnIndex { get; }
    }
}
