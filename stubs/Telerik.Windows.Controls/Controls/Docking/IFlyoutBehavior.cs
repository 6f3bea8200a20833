// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the flyout behavior.
namespace Telerik.Windows.Controls.Docking
{
    using Telerik.Windows.Controls;

    /// <summary>
    /// Decides when the flyout of unpinned panes opens and closes.
    /// </summary>
    public interface IFlyoutBehavior
    {
        /// <summary>
        /// The mouse entered a pane's tab.
        /// </summary>
        void OnMouseEnter(IFlyoutHost host, RadPane targetPane);

        /// <summary>
        /// The mouse left the flyout.
        /// </summary>
        void OnMouseLeave(IFlyoutHost host);

        /// <summary>
        /// The open timer elapsed.
        /// </summary>
        void OnOpeningTimerTimeout(IFlyoutHost host);

        /// <summary>
        /// The close timer elapsed.
        /// </summary>
        void OnClosingTimerTimeout(IFlyoutHost host);

        /// <summary>
        /// A pane was activated.
        /// </summary>
        void OnPaneActivated(IFlyoutHost host, RadPane targetPane);

        /// <summary>
        /// A pane was deactivated.
        /// </summary>
        void OnPaneDeactivated(IFlyoutHost host, RadPane targetPane);

        /// <summary>
        /// A pane's tab was clicked.
        /// </summary>
        void OnPaneMouseLeftButtonDown(IFlyoutHost host, RadPane targetPane);
    }
}
