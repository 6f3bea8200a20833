// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the sort descriptor.
namespace Telerik.Windows.Data
{
    using System.ComponentModel;

    /// <summary>
    /// Sorts by a property of the items.
    /// </summary>
    public class SortDescriptor : ISortDescriptor
    {
        /// <summary>
        /// The property sorted by.
        /// </summary>
        public string Member { get; set; }

        /// <summary>
        /// The direction.
        /// </summary>
        public ListSortDirection SortDirection { get; set; }
    }
}
