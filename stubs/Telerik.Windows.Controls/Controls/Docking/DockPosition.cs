// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the dock positions.
namespace Telerik.Windows.Controls.Docking
{
    /// <summary>
    /// Where a pane is docked relative to a target.
    /// </summary>
    public enum DockPosition
    {
        /// <summary>
        /// In the target.
        /// </summary>
        Center,
    }
}
