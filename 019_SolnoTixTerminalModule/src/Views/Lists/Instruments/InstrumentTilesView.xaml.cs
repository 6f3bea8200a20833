/*
 * Handles drag and drop for a Telerik tile view in two ways: rows dragged in from the market
 * search are inserted into the tile list, and tiles rearranged inside the view are moved in the
 * underlying collection. While a row is dragged over the view, the drag-over handler hit-tests the
 * pointer to find a tile and writes the drop target and index into the shared drop details. The
 * drop handler then reads that index back and passes it to the collection's Drop. For tile
 * reordering, the start position is recorded when the drag begins, and Drop is called only if the
 * tile ends at a different position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SolnoTix.Controls.GridView;
using SolnoTix.Controls.Helpers;
using SolnoTix.TerminalModule.ViewModels.Lists.Markets;
using SolnoTix.TerminalModule.ViewModels.Lists.Markets.SearchForMarket;
using Telerik.Windows.Controls;
using Telerik.Windows.DragDrop;
using DragDropEffects = System.Windows.DragDropEffects;
using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;

namespace SolnoTix.TerminalModule.Views.Lists.Instruments
{
    public partial class InstrumentTilesView : UserControl
    {
        /// <summary>
        /// Position of the tile when the current tile drag began, compared at drag end to skip
        /// moves that change nothing.
        /// </summary>
        private int _startPosition;

        public InstrumentTilesView()
        {
            InitializeComponent();

            DragDropManager.AddDragOverHandler(TileList, OnRowDragOver);
            DragDropManager.AddDropHandler(TileList, OnRowDrop);
        }

        private void OnRowDrop(object sender, DragEventArgs e)
        {
            SearchForMarketRow? item = DraggingHelper.GetDraggedItem<SearchForMarketRow>(e);
            // Drags carrying anything other than a SearchForMarketRow are ignored.
            if (item is null)
            {
                return;
            }

            // The index was computed in OnRowDragOver; with no details the row is inserted at
            // index 0.
            DropIndicationDetails? details = DraggingHelper.GetDetails(e);
            (TileList.ItemsSource as IDraggableCollection)?.Drop(item, details?.DropIndex ?? 0);
        }

        private void OnRowDragOver(object sender, DragEventArgs e)
        {
            DropIndicationDetails? details = DraggingHelper.GetDetails(e);
            if (details is null)
            {
                return;
            }

            var listView = sender as RadTileView;
            var dataSource = DataContext as IDropDestination;
            // The drag is refused when the data context is not a drop destination or the
            // destination rejects these details.
            if (listView is null || dataSource is null || !dataSource.CanDrop(details))
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
                return;
            }

            RadTileViewItem? tile = GetTile(e.GetPosition(listView));
            // Pointer over empty space appends at the end, marking the last row as Inside, or
            // using After when the list is empty.
            if (tile is null)
            {
                details.DropIndex = listView.Items.Count;
                details.CurrentDraggedOverItem = (listView.ItemsSource as IList<InstrumentDataRow>)?.LastOrDefault();
                details.CurrentDropPosition = details.CurrentDraggedOverItem == null
                        ? DropPosition.After
                        : DropPosition.Inside;
                e.Effects = DragDropEffects.Copy;
                return;
            }

            details.CurrentDraggedOverItem = tile.DataContext;
            // Example: pointer in the left half of the tile at index 3 gives Before and DropIndex
            // 3; in the right half it gives Inside and DropIndex 4.
            details.CurrentDropPosition = GetDropPositionFromPoint(e.GetPosition(tile), tile);
            var newPosition = (listView.ItemsSource as IList)?.IndexOf(tile.DataContext) ?? 0;
            details.DropIndex = details.CurrentDropPosition == DropPosition.Before ? newPosition : newPosition + 1;
            e.Effects = DragDropEffects.Copy;
        }

        /// <summary>
        /// Takes a point relative to the tile and returns Before for its left half and Inside for
        /// its right half; After is returned only when no tile is given.
        /// </summary>
        private static DropPosition GetDropPositionFromPoint(
            Point absoluteMousePosition,
            RadTileViewItem tile)
        {
            if (tile is not null)
            {
                return absoluteMousePosition.X < tile.ActualWidth / 2 ? DropPosition.Before : DropPosition.Inside;
            }

            return DropPosition.After;
        }

        /// <summary>
        /// Returns the tile containing the visual hit at the point, or null when nothing is hit or
        /// the hit is outside any tile.
        /// </summary>
        private RadTileViewItem? GetTile(Point point)
        {
            HitTestResult? result = VisualTreeHelper.HitTest(TileList, point);
            if (result is null)
            {
                return null;
            }

            return result.VisualHit.ParentOfType<RadTileViewItem>();
        }

        /// <summary>
        /// Moves the dragged tile's data item to its new position in the collection.
        /// </summary>
        private void RadTileView_OnTileDragEnded(object sender, TileViewDragEventArgs e)
        {
            var dragItem = e.DraggedItem as RadTileViewItem;
            int dragPosition = dragItem?.Position ?? 0;

            if (_startPosition == dragPosition)
            {
                return;
            }

            ((sender as RadTileView)?.ItemsSource as IDraggableCollection)?.Drop(
                dragItem?.DataContext,
                dragPosition);
        }

        private void RadTileView_OnTileDragStarted(object sender, TileViewDragEventArgs e)
        {
            _startPosition = (e.DraggedItem as RadTileViewItem)?.Position ?? 0;
        }
    }
}
