// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the layout serialization event data.
namespace Telerik.Windows
{
    using System.Windows;

    /// <summary>
    /// An element of a docking layout and its serialization tag.
    /// </summary>
    public class LayoutSerializationEventArgs : RadRoutedEventArgs
    {
        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public LayoutSerializationEventArgs(RoutedEvent routedEvent, object source, DependencyObject affectedElement, string affectedElementSerializationTag)
            : base(routedEvent, source)
        {
            this.AffectedElement = affectedElement;
            this.AffectedElementSerializationTag = affectedElementSerializationTag;
        }

        /// <summary>
        /// The element loaded or saved.
        /// </summary>
        public DependencyObject AffectedElement { get; }

        /// <summary>
        /// Its serialization tag.
        /// </summary>
        public string AffectedElementSerializationTag { get; }
    }
}
