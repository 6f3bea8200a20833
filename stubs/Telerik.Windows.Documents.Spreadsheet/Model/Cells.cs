// Stand-in for Telerik Document Processing (Telerik.Windows.Documents.Spreadsheet): the cells of a worksheet.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// The cells of a worksheet that were set, by row and column.
    /// </summary>
    public class Cells
    {
        internal Dictionary<CellIndex, Cell> Used { get; } = new Dictionary<CellIndex, Cell>();

        /// <summary>
        /// The cell at a 0-based row and column.
        /// </summary>
        public CellSelection this[int rowIndex, int columnIndex]
        {
            get
            {
                var index = new CellIndex(rowIndex, columnIndex);
                if (!this.Used.TryGetValue(index, out var cell))
                {
                    this.Used[index] = cell = new Cell();
                }

                return new CellSelection(cell);
            }
        }
    }
}
