// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the sort descriptor interface.
namespace Telerik.Windows.Data
{
    using System.ComponentModel;

    /// <summary>
    /// A sort order of a grid.
    /// </summary>
    public interface ISortDescriptor
    {
        /// <summary>
        /// The direction.
        /// </summary>
        ListSortDirection SortDirection { get; set; }
    }
}
