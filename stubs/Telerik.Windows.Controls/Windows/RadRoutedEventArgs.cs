// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the routed event data of the controls.
namespace Telerik.Windows
{
    using System.Windows;

    /// <summary>
    /// Data of a routed event of the controls.
    /// </summary>
    public class RadRoutedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public RadRoutedEventArgs()
        {
        }

        /// <summary>
        /// Creates the arguments of a routed event raised by source (a source is kept only with an event).
        /// </summary>
        public RadRoutedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent)
        {
            if (routedEvent != null)
            {
                this.Source = source;
            }
        }
    }
}
