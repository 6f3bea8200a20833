// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the grid column collection.
namespace Telerik.Windows.Controls
{
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// The columns of a grid.
    /// </summary>
    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
        /// <summary>
        /// The column with a unique name, or null.
        /// </summary>
        public GridViewColumn this[string uniqueName] => this.FirstOrDefault(c => c.UniqueName == uniqueName);
    }
}
