/*
 * Code-behind for the watchlist grid. It starts price subscriptions and the sort mediator when the
 * view loads, stops them when it unloads, and exposes the grid inside the embedded list control
 * through ISortableListView. Each time the view loads, it also notifies the watchlist view model.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Docking;
using GALVENO.UI.ViewModels.Panels;
using SolnoTix.Controls.GridView;
using SolnoTix.TerminalModule.ViewModels.Lists;
using SolnoTix.TerminalModule.ViewModels.Lists.Markets;
using SolnoTix.TerminalModule.ViewModels.Lists.Markets.Watchlists;
using Prism.Events;

namespace SolnoTix.TerminalModule.Views.Lists.Instruments
{
    public sealed partial class WatchlistView : ISortableListView, IClearableView
    {
        private readonly WatchlistGridSortMediator _sortMediator;
        private readonly PriceSubscriptionMediator _priceSubscriptionMediator;

        public WatchlistView(ContentDockableViewModel model, IEventAggregator eventAggregator)
        {
            InitializeComponent();

            IInstrumentListViewModelBase ins = (IInstrumentListViewModelBase)model.Content;
            DataContext = model;

            // The grid belongs to the inner list control, not to this view.
            _priceSubscriptionMediator = new PriceSubscriptionMediator(list.gridView, ins.Items.OfType<InstrumentDataRow>());
            _sortMediator = new WatchlistGridSortMediator(this, eventAggregator);

            Unloaded += OnUnloaded;
            Loaded += OnLoaded;
        }

        /// <summary>
        /// The null-conditional casts make the view model notification do nothing when the content
        /// is not a WatchlistViewModel.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            _priceSubscriptionMediator.OnLoad();
            _sortMediator.OnLoad();
            ((DataContext as ContentDockableViewModel)?.Content as WatchlistViewModel)?.OnLoaded();
        }

        /// <summary>
        /// Stops in the reverse order of OnLoaded; the view model receives no unload call.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            _sortMediator.OnUnload();
            _priceSubscriptionMediator.OnUnload();
        }

        void ISortableListView.ResortGrid()
        {
            list.gridView.Resort();
        }

        bool ISortableListView.HasRowInEditMode => list.gridView.RowInEditMode != null;

        System.Collections.Generic.IEnumerable<Telerik.Windows.Controls.GridView.GridViewRow> ISortableListView.GridRows => list.gridView.GridRows;

        System.Collections.Generic.IEnumerable<Telerik.Windows.Data.ISortDescriptor> ISortableListView.SortDescriptors => list.gridView.SortDescriptors!;

        /// <summary>
        /// Removes every child of the layout grid.
        /// </summary>
        public void Clear()
        {
            LayoutGrid.Children.Clear();
        }
    }
}
