// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the window.
namespace Telerik.Windows.Controls
{
    using System;
    using System.ComponentModel;
    using System.Windows;

    /// <summary>
    /// A window whose closing a derived window can veto, and whose DialogResult is a dependency property (setting it on a dialog closes it).
    /// </summary>
    public class RadWindow : WindowBase
    {
        /// <summary>
        /// The dialog's result.
        /// </summary>
        public static readonly DependencyProperty DialogResultProperty = DependencyProperty.Register(nameof(DialogResult), typeof(bool?), typeof(RadWindow));

        /// <summary>
        /// The dialog's result.
        /// </summary>
        public new bool? DialogResult
        {
            get => (bool?)this.GetValue(DialogResultProperty);
            set => this.SetValue(DialogResultProperty, value);
        }

        /// <summary>
        /// The window that hosts this one's chrome: a plain window is its own host.
        /// </summary>
        internal Window Host => this;

        /// <summary>
        /// Whether the window stays above the others.
        /// </summary>
        public bool IsTopmost
        {
            get => this.Topmost;
            set => this.Topmost = value;
        }

        /// <summary>
        /// Brings the window in front of the others.
        /// </summary>
        public void BringToFront()
        {
            this.Activate();
        }

        /// <summary>
        /// Called when the window was minimized, maximized or restored.
        /// </summary>
        protected virtual void OnWindowStateChanged(EventArgs args)
        {
        }

        /// <summary>
        /// Calls OnWindowStateChanged.
        /// </summary>
        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);
            this.OnWindowStateChanged(e);
        }

        /// <summary>
        /// Whether the window may close; true lets it close.
        /// </summary>
        protected virtual bool OnClosing() => true;

        /// <summary>
        /// Called once the window has closed.
        /// </summary>
        protected virtual void OnClosed()
        {
        }

        /// <summary>
        /// Cancels the close when OnClosing() says so.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (!this.OnClosing())
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Calls OnClosed().
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            this.OnClosed();
        }
    }
}
