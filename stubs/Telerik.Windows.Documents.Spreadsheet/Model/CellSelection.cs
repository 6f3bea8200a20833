// Stand-in for Telerik Document Processing (Telerik.Windows.Documents.Spreadsheet): a selected cell of a worksheet.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    /// <summary>
    /// A cell of a worksheet, set through this selection.
    /// </summary>
    public class CellSelection
    {
        private readonly Cell cell;

        internal CellSelection(Cell cell)
        {
            this.cell = cell;
        }

        /// <summary>
        /// Sets a text value.
        /// </summary>
        public void SetValue(string value) => this.cell.Value = value;

        /// <summary>
        /// Sets a number value.
        /// </summary>
        public void SetValue(double value) => this.cell.Value = value;

        /// <summary>
        /// Sets a typed value.
        /// </summary>
        public void SetValue(ICellValue value) => this.cell.Value = value?.RawValue;

        /// <summary>
        /// Sets the number format.
        /// </summary>
        public void SetFormat(CellValueFormat format) => this.cell.Format = format;

        /// <summary>
        /// Sets the text colour.
        /// </summary>
        public void SetForeColor(ThemableColor color) => this.cell.ForeColor = color;
    }
}
