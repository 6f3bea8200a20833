// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the column sorting states.
namespace Telerik.Windows.Controls
{
    /// <summary>
    /// How a column is sorted.
    /// </summary>
    public enum SortingState
    {
        /// <summary>
        /// Not sorted.
        /// </summary>
        None,
        /// <summary>
        /// Ascending.
        /// </summary>
        Ascending,
        /// <summary>
        /// Descending.
        /// </summary>
        Descending,
    }
}
