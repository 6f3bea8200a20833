/*
 * Drives InstrumentDataRow price subscriptions from the grid. Loading or unloading a grid row sets
 * that row's visibility, and a change in the grid's own visibility is passed to every item as
 * panel visibility. Handlers are attached in OnLoad and detached in OnUnload, and unloading also
 * marks every item's panel as hidden so their subscriptions are paused.
 */
using System.Collections.Generic;
using IxneDor.Collections;
using GALVENO.UI.GridView;
using SolnoTix.TerminalModule.Business.Instruments;
using Telerik.Windows.Controls.GridView;
using System.Windows;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Markets
{
    public sealed class PriceSubscriptionMediator : DockingPanelMediator
    {
        private readonly IEnumerable<InstrumentDataRow> _items;
        private readonly IGridView _gridView;
        /// <summary>
        /// Keeps the handlers from being attached twice when OnLoad runs more than once.
        /// </summary>
        private bool _subscribed;

        public PriceSubscriptionMediator(IGridView gridView, IEnumerable<InstrumentDataRow> items)
        {
            _items = items;
            _gridView = gridView;
        }

        /// <summary>
        /// Data elements that are not InstrumentDataRow are ignored.
        /// </summary>
        private static void OnGridViewRowUnloaded(object sender, RowUnloadedEventArgs e)
        {
            var row = e.DataElement as InstrumentDataRow;
            if (row != null) row.UpdateVisibility(false);
        }

        private static void OnGridViewRowLoaded(object sender, RowLoadedEventArgs e)
        {
            var row = e.DataElement as InstrumentDataRow;
            if (row != null) row.UpdateVisibility(true);
        }

        private void OnGridViewIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Applied to every item, loaded or not, because panel visibility is one of the two
            // flags each row combines.
            var isVisible = (bool) e.NewValue;
            _items.ForEach(i => i.UpdatePanelVisibility(isVisible));
        }

        public override void OnUnload()
        {
            base.OnUnload();
            if (_subscribed)
            {
                _gridView.IsVisibleChanged -= OnGridViewIsVisibleChanged;
                _gridView.RowLoaded -= OnGridViewRowLoaded;
                _gridView.RowUnloaded -= OnGridViewRowUnloaded;
                _subscribed = false;
            }

            // Runs even when no handlers were attached; OnLoad does not set panel visibility back,
            // so that waits for the next IsVisibleChanged.
            _items.ForEach(i=>i.UpdatePanelVisibility(false));
        }

        public override void OnLoad()
        {
            base.OnLoad();
            if (!_subscribed)
            {
                _gridView.IsVisibleChanged += OnGridViewIsVisibleChanged;
                _gridView.RowLoaded += OnGridViewRowLoaded;
                _gridView.RowUnloaded += OnGridViewRowUnloaded;
               _subscribed = true;
            }
        }
    }
}
