// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the pane state change event data.
namespace Telerik.Windows
{
    using System.Collections.Generic;
    using System.Windows;
    using Telerik.Windows.Controls;

    /// <summary>
    /// The panes whose state changes.
    /// </summary>
    public class StateChangeEventArgs : RadRoutedEventArgs
    {
        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public StateChangeEventArgs(RoutedEvent routedEvent, object source, IEnumerable<RadPane> panes)
            : base(routedEvent, source)
        {
            this.Panes = panes;
        }

        /// <summary>
        /// The panes.
        /// </summary>
        public IEnumerable<RadPane> Panes { get; }
    }
}
