// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the tree view item.
namespace Telerik.Windows.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// An item of a tree view.
    /// </summary>
    public class RadTreeViewItem : TreeViewItem
    {
    }
}
