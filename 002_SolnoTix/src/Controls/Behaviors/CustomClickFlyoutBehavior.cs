/*
 * Makes Telerik auto-hide flyouts respond to pane activation and clicks rather than hover, because
 * the mouse-enter, mouse-leave and timer callbacks do nothing. Subclasses override
 * HasCustomBehavior to put chosen panes into a toggle mode, where Open and Close run at once.
 * Other panes use the start and close animations. _nextPaneToActivate is set only while a click
 * activates a pane, so that a deactivation arriving during that call does not start closing the
 * flyout.
 */
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Docking;

namespace SolnoTix.Controls.Behaviors
{
    public class CustomClickFlyoutBehavior : IFlyoutBehavior
    {
        /// <summary>
        /// Non-null only inside the try block of OnPaneMouseLeftButtonDown, and cleared in its
        /// finally block.
        /// </summary>
        RadPane _nextPaneToActivate;

        #region IFlyoutBehavior Members

        public void OnMouseEnter(IFlyoutHost host, RadPane targetPane) { }

        public void OnMouseLeave(IFlyoutHost host) { }

        public void OnOpeningTimerTimeout(IFlyoutHost host) { }

        public void OnClosingTimerTimeout(IFlyoutHost host) { }

        public void OnPaneActivated(IFlyoutHost host, RadPane targetPane)
        {
            // A custom pane opens without animation when closed; if the flyout is in any other
            // state, only the selection changes.
            if (HasCustomBehavior(targetPane))
            {
                host.SetSelectedPane(targetPane);
                if (host.CurrentState == FlyoutState.Closed)
                {
                    host.Open();
                }
                return;
            }

            host.SetSelectedPane(targetPane);
            if (host.CurrentState == FlyoutState.Closed)
            {
                host.StartOpenAnimation();
            }
            else if (host.CurrentState == FlyoutState.WaitingForCloseTimer)
            {
                host.CancelCloseTimer();
            }
        }

        public void OnPaneDeactivated(IFlyoutHost host, RadPane targetPane)
        {
            RadPane selectedPane = host.SelectedPane;

            // A custom pane closes only when the selected pane has lost activation, the flyout is
            // fully open and the mouse is not over it.
            if (HasCustomBehavior(targetPane))
            {
                if (selectedPane != null && !selectedPane.IsActive && host.CurrentState == FlyoutState.Open && !host.IsMouseOver)
                    host.Close();
                return;
            }

            if (selectedPane == null || selectedPane.IsActive)
                return;

            if (host.CurrentState == FlyoutState.Open || host.CurrentState == FlyoutState.Opening)
            {
                // Stays open while a click is activating a pane in the same parent as the one
                // being deactivated, or when no target is given.
                if (_nextPaneToActivate != null && (targetPane == null || _nextPaneToActivate.Parent == targetPane.Parent))
                    return;
                else
                    host.StartCloseAnimation();
            }
            else if (host.CurrentState == FlyoutState.WaitingForOpenTimer)
            {
                // Opening had not started yet, so cancelling the timer and clearing the selection
                // leaves nothing to close.
                host.CancelOpenTimer();
                host.SetSelectedPane(null);
            }
        }

        public void OnPaneMouseLeftButtonDown(IFlyoutHost host, RadPane targetPane)
        {
            if (HasCustomBehavior(targetPane))
            {
                // Clicking a custom pane toggles it, opening from any non-Open state, even
                // Opening.
                if (host.CurrentState != FlyoutState.Open)
                    host.Open();
                else
                    host.Close();

                return;
            }

            try
            {
                _nextPaneToActivate = targetPane;
                host.ActivatePane(targetPane);
            }
            finally
            {
                // The finally block resets the field even if ActivatePane throws, so a stale pane
                // cannot suppress later closes.
                _nextPaneToActivate = null;
            }
        }

        /// <summary>
        /// Returns false by default, so every pane takes the standard animated path.
        /// </summary>
        protected virtual bool HasCustomBehavior(RadPane pane)
        {
            return false;
        }

        #endregion
    }
}
