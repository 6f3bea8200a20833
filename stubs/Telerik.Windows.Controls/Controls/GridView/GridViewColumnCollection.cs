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
        /// The column of the given unique name; null when there is none.
        /// </summary>
        public GridViewColumn this[string name] => this.FirstOrDefault(c => c.UniqueName == name);
    }
}
