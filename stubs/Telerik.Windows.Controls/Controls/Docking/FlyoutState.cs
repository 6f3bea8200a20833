// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the flyout states.
namespace Telerik.Windows.Controls.Docking
{
    /// <summary>
    /// State of the flyout that shows an unpinned pane.
    /// </summary>
    public enum FlyoutState
    {
        /// <summary>
        /// Closed.
        /// </summary>
        Closed,
        /// <summary>
        /// Waiting to open.
        /// </summary>
        WaitingForOpenTimer,
        /// <summary>
        /// Opening.
        /// </summary>
        Opening,
        /// <summary>
        /// Open.
        /// </summary>
        Open,
        /// <summary>
        /// Waiting to close.
        /// </summary>
        WaitingForCloseTimer,
    }
}
