// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the dock states.
namespace Telerik.Windows.Controls.Docking
{
    /// <summary>
    /// Where a split container stands in the docking area.
    /// </summary>
    public enum DockState
    {
        /// <summary>
        /// Docked on the right.
        /// </summary>
        DockedRight,
        /// <summary>
        /// Docked at the top.
        /// </summary>
        DockedTop,
    }
}
