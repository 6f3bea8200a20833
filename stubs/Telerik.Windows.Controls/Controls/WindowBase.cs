// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the window base.
namespace Telerik.Windows.Controls
{
    using System;
    using System.Windows;

    /// <summary>
    /// Base of the windows the window manager tracks; every instance registers itself with RadWindowManager.Current while open.
    /// </summary>
    public class WindowBase : Window
    {
        /// <summary>
        /// Creates the window and registers it with the window manager.
        /// </summary>
        public WindowBase()
        {
            RadWindowManager.Current.Add(this);
        }

        /// <summary>
        /// Unregisters the window once closed.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            RadWindowManager.Current.Remove(this);
            base.OnClosed(e);
        }
    }
}
