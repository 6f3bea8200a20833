// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the routed commands of Telerik windows.
namespace Telerik.Windows.Controls
{
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Commands that act on the window holding the command target.
    /// </summary>
    public static class WindowCommands
    {
        /// <summary>
        /// Maximizes the window that holds the target.
        /// </summary>
        public static readonly RoutedUICommand Maximize = new RoutedUICommand("Maximize", "Maximize", typeof(WindowCommands));

        static WindowCommands()
        {
            CommandManager.RegisterClassCommandBinding(
                typeof(FrameworkElement),
                new CommandBinding(Maximize, (s, e) =>
                {
                    var window = Window.GetWindow((DependencyObject)s);
                    if (window != null)
                    {
                        window.WindowState = WindowState.Maximized;
                        e.Handled = true;
                    }
                }));
        }
    }
}
