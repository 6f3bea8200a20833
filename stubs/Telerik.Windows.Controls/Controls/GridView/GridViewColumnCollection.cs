// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the grid column collection.
namespace Telerik.Windows.Controls
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// The columns of a grid.
    /// </summary>
    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
    }
}
