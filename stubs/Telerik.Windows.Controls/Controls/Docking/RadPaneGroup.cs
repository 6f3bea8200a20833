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
        /// Adds a pane; anything but Center puts it into a new group beside this one.
        /// </summary>
        public void AddItem(RadPane pane, DockPosition position)
        {
            if (position == DockPosition.Center || this.ParentContainer == null)
            {
                this.Items.Add(pane);
                return;
            }

            var group = new RadPaneGroup();
            group.Items.Add(pane);
            var container = this.ParentContainer;
            var index = container.Items.IndexOf(this);
            container.Items.Insert(position == DockPosition.Left || position == DockPosition.Top ? index : index + 1, group);
        }
    }
}
