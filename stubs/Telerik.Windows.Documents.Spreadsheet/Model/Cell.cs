// Stand-in for Telerik Document Processing (Telerik.Windows.Documents.Spreadsheet): the content and look of one cell.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    /// <summary>
    /// What a cell holds: its value, number format and text colour.
    /// </summary>
    public class Cell
    {
        /// <summary>
        /// The value (string or double), or null.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// The number format, or null.
        /// </summary>
        public CellValueFormat Format { get; set; }

        /// <summary>
        /// The text colour, or null.
        /// </summary>
        public ThemableColor ForeColor { get; set; }
    }
}
