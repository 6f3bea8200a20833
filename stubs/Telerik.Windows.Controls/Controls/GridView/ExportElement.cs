// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the exported grid elements.
namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The part of a grid being exported.
    /// </summary>
    public enum ExportElement
    {
        /// <summary>
        /// The table.
        /// </summary>
        Table,
        /// <summary>
        /// The header row.
        /// </summary>
        HeaderRow,
        /// <summary>
        /// A header cell.
        /// </summary>
        HeaderCell,

        /// <summary>
        /// A row.
        /// </summary>
        Row,

        /// <summary>
        /// A cell.
        /// </summary>
        Cell,
        /// <summary>
        /// A group header row.
        /// </summary>
        GroupHeaderRow,
    }
}
