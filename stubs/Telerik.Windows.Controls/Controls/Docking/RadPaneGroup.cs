// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the pane group.
namespace Telerik.Windows.Controls
{
    using System.Linq;
    using System.Windows.Controls;
    using Telerik.Windows.Controls.Docking;

    /// <summary>
    /// Shows panes as tabs.
    /// </summary>
    public class RadPaneGroup : TabControl
    {
        /// <summary>
        /// The split container holding the group.
        /// </summary>
        public RadSplitContainer ParentContainer => this.Parent as RadSplitContainer ?? this.ParentOfType<RadSplitContainer>();

        /// <summary>
        /// Adds a pane to the group.
        /// </summary>
        public void AddItem(RadPane pane, DockPosition position)
        {
            this.Items.Add(pane);
        }
    }
}
