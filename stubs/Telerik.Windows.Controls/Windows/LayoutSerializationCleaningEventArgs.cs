// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the layout cleaning event data.
namespace Telerik.Windows
{
    using System.Windows;

    /// <summary>
    /// An element removed before a layout is loaded.
    /// </summary>
    public class LayoutSerializationCleaningEventArgs : RadRoutedEventArgs
    {
        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public LayoutSerializationCleaningEventArgs(RoutedEvent routedEvent, object source, DependencyObject affectedElement)
            : base(routedEvent, source)
        {
            this.AffectedElement = affectedElement;
        }

        /// <summary>
        /// The element removed.
        /// </summary>
        public DependencyObject AffectedElement { get; }
    }
}
