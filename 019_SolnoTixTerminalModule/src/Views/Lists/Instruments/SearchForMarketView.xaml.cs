/*
 * Code-behind for the market search grid. It ties price subscriptions for the instrument rows, and
 * the sort mediator, to the view's Loaded and Unloaded events, and exposes the grid to that
 * mediator through ISortableListView. Column sorting is replaced by a custom version that always
 * sorts by IsOption first. Focus requests from the view model move keyboard focus into the search
 * box.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using GALVENO.UI.Docking;
using GALVENO.UI.Extensions;
using GALVENO.UI.ViewModels.Panels;
using SolnoTix.Controls.GridView;
using SolnoTix.TerminalModule.ViewModels.Lists;
using SolnoTix.TerminalModule.ViewModels.Lists.Markets;
using SolnoTix.TerminalModule.ViewModels.Lists.Markets.SearchForMarket;
using Prism.Events;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace SolnoTix.TerminalModule.Views.Lists.Instruments
{
    public sealed partial class SearchForMarketView : ISortableListView, IClearableView
    {
        private readonly SearchForMarketGridSortMediator _sortMediator = null!;
        private readonly PriceSubscriptionMediator _priceSubscriptionMediator = null!;

        public SearchForMarketView(ContentDockableViewModel model, IEventAggregator eventAggregator)
        {
            InitializeComponent();

            // Throws InvalidCastException if the dock content does not implement
            // IInstrumentListViewModelBase.
            IInstrumentListViewModelBase ins = (IInstrumentListViewModelBase)model.Content;
            ins.PropertyChanged += ModelOnPropertyChanged;

            // The mediator gets the rows present at construction, keeping only those that are
            // InstrumentDataRow.
            _priceSubscriptionMediator = new PriceSubscriptionMediator(gridView, ins.Items.OfType<InstrumentDataRow>());
            _sortMediator = new SearchForMarketGridSortMediator(this, eventAggregator);
            DataContext = model;
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            _priceSubscriptionMediator.OnLoad();
            _sortMediator.OnLoad();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // Teardown runs in the reverse order of OnLoaded.
            _sortMediator.OnUnload();
            _priceSubscriptionMediator.OnUnload();
        }

        void ISortableListView.ResortGrid()
        {
            gridView.Resort();
        }

        bool ISortableListView.HasRowInEditMode => gridView.RowInEditMode != null;

        IEnumerable<GridViewRow> ISortableListView.GridRows => gridView.GridRows;

        IEnumerable<ISortDescriptor> ISortableListView.SortDescriptors => gridView.SortDescriptors!;

        private void ModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == SearchForMarketViewModel.NeedSetFocusPropertyName)
            {
                // Deferred to ContextIdle so that focus is applied after pending layout and input
                // work.
                Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(SetBoxSearchFocus));
            }
        }

        private void SetBoxSearchFocus()
        {
            MarketToolBarView.BoxSearch.Focus();
            // A caret index of int.MaxValue moves the caret to the end of the text.
            MarketToolBarView.BoxSearch.FindChildByType<TextBox>().CaretIndex = int.MaxValue;
        }

        private void GridView_OnRowLoaded(object sender, RowLoadedEventArgs e)
        {
            var row = e.Row as GridViewRow;
            if (row != null)
            {
                // A two-way binding keeps the row's selection in sync with the item's IsSelected
                // property.
                row.CreateBinding(
                    RadRowItem.IsSelectedProperty,
                    row.Item,
                    BindingMode.TwoWay,
                    "IsSelected");
            }
        }

        /// <summary>
        /// Example: clicking a column that is unsorted produces IsOption ascending followed by that
        /// column ascending.
        /// </summary>
        private void GridView_OnSorting(object sender, GridViewSortingEventArgs sortingArgs)
        {
            // Notifications are suspended so the grid sees the clear and adds as one change.
            gridView.SortDescriptors!.SuspendNotifications();
            gridView.SortDescriptors!.Clear();
            // IsOption ascending is the primary key, so rows where it is false come before rows
            // where it is true.
            gridView.SortDescriptors.Add(new SortDescriptor { Member = nameof(SearchForMarketRow.IsOption), SortDirection = System.ComponentModel.ListSortDirection.Ascending });
            var descriptor = CreateSortDescriptor(sortingArgs.NewSortingState);
            if (descriptor != null)
            {
                descriptor.Column = sortingArgs.Column;
                gridView.SortDescriptors.Add(descriptor);
            }

            gridView.SortDescriptors.ResumeNotifications();
            // Cancelling stops the grid from applying its own single-column sort over these
            // descriptors.
            sortingArgs.Cancel = true;
        }

        /// <summary>
        /// None gives null (no column key); Ascending gives an ascending descriptor; any other
        /// state gives a descending one.
        /// </summary>
        public static ColumnSortDescriptor? CreateSortDescriptor(SortingState sortingState)
        {
            switch (sortingState)
            {
                case SortingState.None:
                    return null;
                case SortingState.Ascending:
                    return new ColumnSortDescriptor { SortDirection = System.ComponentModel.ListSortDirection.Ascending };
                default:
                    return new ColumnSortDescriptor { SortDirection = System.ComponentModel.ListSortDirection.Descending };
            }
        }

        /// <summary>
        /// Removes every child of the layout grid.
        /// </summary>
        public void Clear()
        {
            LayoutGrid.Children.Clear();
        }
    }
}
