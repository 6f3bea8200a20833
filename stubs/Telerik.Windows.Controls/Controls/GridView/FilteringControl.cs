// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the filter editor of a column.
namespace Telerik.Windows.Controls.GridView
{
    using System.Windows.Controls;

    /// <summary>
    /// Edits a column's filter; IsActive shows whether the filter is on.
    /// </summary>
    public class FilteringControl : Control
    {
        /// <summary>
        /// Whether the column's filter is on.
        /// </summary>
        public bool IsActive { get; set; }
    }
}
