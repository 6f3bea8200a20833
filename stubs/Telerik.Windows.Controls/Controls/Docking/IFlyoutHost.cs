// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the flyout host.
namespace Telerik.Windows.Controls.Docking
{
    using Telerik.Windows.Controls;

    /// <summary>
    /// The area that shows unpinned panes in a flyout.
    /// </summary>
    public interface IFlyoutHost
    {
        /// <summary>
        /// State of the flyout.
        /// </summary>
        FlyoutState CurrentState { get; }

        /// <summary>
        /// The pane shown.
        /// </summary>
        RadPane SelectedPane { get; }

        /// <summary>
        /// Whether the mouse is over the flyout.
        /// </summary>
        bool IsMouseOver { get; }

        /// <summary>
        /// Sets the pane shown.
        /// </summary>
        void SetSelectedPane(RadPane pane);

        /// <summary>
        /// Opens the flyout at once.
        /// </summary>
        void Open();

        /// <summary>
        /// Closes the flyout at once.
        /// </summary>
        void Close();

        /// <summary>
        /// Opens the flyout animated.
        /// </summary>
        void StartOpenAnimation();

        /// <summary>
        /// Closes the flyout animated.
        /// </summary>
        void StartCloseAnimation();

        /// <summary>
        /// Stops the open timer.
        /// </summary>
        void CancelOpenTimer();

        /// <summary>
        /// Stops the close timer.
        /// </summary>
        void CancelCloseTimer();

        /// <summary>
        /// Activates a pane.
        /// </summary>
        void ActivatePane(RadPane pane);
    }
}
