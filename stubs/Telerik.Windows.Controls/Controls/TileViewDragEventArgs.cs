// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the tile drag event data.
namespace Telerik.Windows.Controls
{
    using System.Windows;

    /// <summary>
    /// The tile being dragged.
    /// </summary>
    public class TileViewDragEventArgs : RadRoutedEventArgs
    {
        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public TileViewDragEventArgs(RoutedEvent routedEvent, object source, RadTileViewItem draggedItem)
            : base(routedEvent, source)
        {
            this.DraggedItem = draggedItem;
        }

        /// <summary>
        /// The dragged tile.
        /// </summary>
        public RadTileViewItem DraggedItem { get; }
    }
}
