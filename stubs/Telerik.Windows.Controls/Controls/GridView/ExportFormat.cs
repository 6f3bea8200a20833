// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the grid export formats.
namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The format a grid exports to.
    /// </summary>
    public enum ExportFormat
    {
        /// <summary>
        /// HTML table.
        /// </summary>
        Html,
        /// <summary>
        /// Comma-separated values.
        /// </summary>
        Csv,
    }
}
