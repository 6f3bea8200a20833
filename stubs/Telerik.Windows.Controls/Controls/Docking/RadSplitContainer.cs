// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the split container.
namespace Telerik.Windows.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using Telerik.Windows.Controls.Docking;

    /// <summary>
    /// Lays out pane groups and other containers side by side.
    /// </summary>
    public class RadSplitContainer : ItemsControl
    {
        /// <summary>
        /// Creates the container.
        /// </summary>
        public RadSplitContainer()
        {
            this.ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(UniformGrid)));
        }

        /// <summary>
        /// How the items are laid out.
        /// </summary>
        public Orientation Orientation { get; set; } = Orientation.Horizontal;

        /// <summary>
        /// Where the container is docked first.
        /// </summary>
        public DockState InitialPosition { get; set; }
    }
}
