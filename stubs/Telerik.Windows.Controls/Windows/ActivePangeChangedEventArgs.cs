// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the active pane change event data (named so by the vendor).
namespace Telerik.Windows
{
    using System.Windows;
    using Telerik.Windows.Controls;

    /// <summary>
    /// The pane activated and the one before.
    /// </summary>
    public class ActivePangeChangedEventArgs : RadRoutedEventArgs
    {
        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public ActivePangeChangedEventArgs(RoutedEvent routedEvent, object source, RadPane oldPane, RadPane newPane)
            : base(routedEvent, source)
        {
            this.OldPane = oldPane;
            this.NewPane = newPane;
        }

        /// <summary>
        /// The pane active before.
        /// </summary>
        public RadPane OldPane { get; }

        /// <summary>
        /// The pane active now.
        /// </summary>
        public RadPane NewPane { get; }
    }
}
