// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the tile view.
namespace Telerik.Windows.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Shows its items as tiles the user can drag to reorder.
    /// </summary>
    public class RadTileView : ItemsControl
    {
        /// <summary>
        /// Raised when a tile starts being dragged.
        /// </summary>
        public event EventHandler<TileViewDragEventArgs> TileDragStarted;

        /// <summary>
        /// Raised when a tile was dropped.
        /// </summary>
        public event EventHandler<TileViewDragEventArgs> TileDragEnded;

        /// <summary>
        /// Wraps each item in a tile.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride() => new RadTileViewItem();

        /// <summary>
        /// Whether the item is already a tile.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item) => item is RadTileViewItem;
    }
}
