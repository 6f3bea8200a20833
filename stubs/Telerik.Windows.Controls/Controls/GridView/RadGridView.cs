// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the grid view.
namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The grid.
    /// </summary>
    public class RadGridView : GridViewDataControl
    {
    }
}
