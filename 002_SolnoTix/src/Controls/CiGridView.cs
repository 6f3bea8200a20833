/*
 * Extends the Telerik RadGridView with a saved layout, per-column filter access, column sizing
 * commands, a header context menu and row drag and drop. SaveState writes column visibility,
 * order, width, filters and sorting into a GridState. It runs on workspace, theme and localization
 * events from the Prism event aggregator. RestoreState applies that GridState back whenever the
 * State property changes. Filters can also be read and written per column tag through FilterInfo
 * and OperatorValueFilter objects. When IsAllowDrag is set, drag handlers on the grid and its rows
 * fill a shared DropIndicationDetails, which OnDrop uses to reorder the bound collection or hand
 * the item to the data context.
 */
namespace SolnoTix.Controls
{
    #region

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Threading;
    using IxneDor;
    using IxneDor.Business.Storage;
    using IxneDor.Collections;
    using IxneDor.Logging;
    using IxneDor.Monads;
    using GALVENO.Services.Localization;
    using GALVENO.UI.Commands;
    using GALVENO.UI.Events;
    using GALVENO.UI.Extensions;
    using GALVENO.UI.GridView;
    using GALVENO.UI.Interfaces;
    using GALVENO.UI.Workspaces;
    using SolnoTix.Controls.GridView;
    using SolnoTix.Controls.Helpers;
    using Microsoft.Practices.ServiceLocation;
    using ServiceLocator = Microsoft.Practices.ServiceLocation.ServiceLocator;
    using Prism.Events;
    using Telerik.Windows;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.DragDrop;
    using Telerik.Windows.DragDrop.Behaviors;
    using Telerik.Windows.Data;
    using ColumnState = GALVENO.UI.Workspaces.ColumnState;
    using SortingState = GALVENO.UI.Workspaces.SortingState;
    using TextBlock = System.Windows.Controls.TextBlock;
    using HeaderedItemsControl = System.Windows.Controls.HeaderedItemsControl;

    #endregion

    /// <summary>
    ///     Extended version of RadGridView.
    /// </summary>
    public class CiGridView : RadGridView, IGridView
    {
        /// <summary>
        ///     The properties property.
        /// </summary>
        public static readonly DependencyProperty PropertiesProperty = DependencyProperty.Register("Properties",
            typeof(object),
            typeof(CiGridView),
            new UIPropertyMetadata(null));

        /// <summary>
        ///     The show header context menu property.
        /// </summary>
        public static readonly DependencyProperty ShowHeaderContextMenuProperty =
            DependencyProperty.Register("ShowHeaderContextMenu", typeof(bool), typeof(CiGridView), new UIPropertyMetadata(true));

        /// <summary>
        ///     The is child grid property.
        /// </summary>
        public static readonly DependencyProperty IsChildGridProperty = DependencyProperty.Register("IsChildGrid",
            typeof(bool),
            typeof(CiGridView),
            new UIPropertyMetadata(false));

        /// <summary>
        ///     The state property.
        /// </summary>
        public static readonly DependencyProperty StateProperty =
            DependencyProperty.Register("State", typeof(GridState), typeof(CiGridView), new UIPropertyMetadata(null, OnStateChanged));

        /// <summary>
        ///     The is sorted property.
        /// </summary>
        public static readonly DependencyProperty IsSortedProperty = DependencyProperty.Register("IsSorted",
            typeof(bool),
            typeof(CiGridView),
            new PropertyMetadata(false));

        /// <summary>
        ///     The is allow drag property.
        /// </summary>
        public static readonly DependencyProperty IsAllowDragProperty = DependencyProperty.Register("IsAllowDrag",
            typeof(bool),
            typeof(CiGridView),
            new PropertyMetadata(false, OnIsAllowDragChanged));

        /// <summary>
        /// Menu command for sizing a single column. Its parameter is the context menu, so the
        /// handler can find which header cell was right-clicked.
        /// </summary>
        private readonly ICommand _sizeColumnFitCommand;
        /// <summary>
        /// Stays true until a DataLoaded event arrives with at least one item.
        /// AutoCorrectColumnWidth only auto-sizes while it is true, so widths are fitted once, to
        /// the first real data.
        /// </summary>
        private bool _firstLoad = true;
        /// <summary>
        /// Reused by every GetFilters call, which clears and refills it and returns this same list
        /// instance.
        /// </summary>
        private readonly List<FilterInfo> _filters = new List<FilterInfo>();

        /// <summary>
        /// Set in OnLoaded when any visible column has an Auto width. It is one of the two
        /// conditions that let AutoCorrectColumnWidth run.
        /// </summary>
        private bool _hasAutosizeColumn;
        /// <summary>
        /// One-shot flag set by SaveState just before it assigns a freshly created GridState.
        /// RestoreState consumes it, so the empty new state is not restored over the current
        /// layout.
        /// </summary>
        private bool _ingoreStateChange;
        /// <summary>
        /// Header row template part, taken in OnApplyTemplate; CreateMenu attaches the context menu
        /// to it.
        /// </summary>
        private GridViewHeaderRow _headerRow;

        /// <summary>
        ///     The panel.
        /// </summary>
        private GridViewVirtualizingPanel _panel;

        /// <summary>
        ///     Initializes a new instance of the <see cref="CiGridView" /> class.
        /// </summary>
        public CiGridView()
        {
            // in case we are running inside visual studio designer
            // exit gracefully as this class expects Prism container
            // to be initialized, which won't happen inside visual studio designer.
            if (DependencyObjectExtensions.IsDesignMode(this))
            {
                // Leaving early also skips the event aggregator subscriptions and all event
                // wiring, so a designer instance has no saving, sizing or drag behaviour.
                return;
            }

            // Validation runs through IDataErrorInfo, and only while a cell is being edited.
            ValidatesOnDataErrors = GridViewValidationMode.InEditMode;
            ValidationType = GridViewValidationType.IDataErrorInfo;
            IsPropertyChangedAggregationEnabled = false;

            // SizeAllColumnsFitCommand first sets every visible column to Auto and then pins the
            // measured widths. AutoSizeColumnsCommand only sets Auto.
            SizeAllColumnsFitCommand = new DelegateCommandEx(OnSizeAllColumnsFitCommand);

            AutoSizeColumnsCommand = new DelegateCommandEx(OnAutoSizeColumnsCommand);

            this._sizeColumnFitCommand = new DelegateCommandEx<RadContextMenu>(this.OnSizeColumnFitCommand);

            // The container must be configured before any grid is constructed, because the
            // constructor resolves the aggregator from it immediately.
            var aggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // Workspace saves, theme changes and localization changes all end in SaveState. That
            // captures the layout before it is rebuilt or persisted. A SaveGridStateEvent only
            // saves the grid whose State matches the event's state.
            aggregator.GetEvent<SaveWorkspaceEvent>().Subscribe(this.OnSaveWorkspace);
            aggregator.GetEvent<SaveGridStateEvent>().Subscribe(this.OnSaveGridState);
            aggregator.GetEvent<BeforeThemeChangedEvent>().Subscribe(this.OnBeforeThemeChanged);
            aggregator.GetEvent<LocalizationChangedEvent>().Subscribe(this.OnLocalizationChanged);
            aggregator.GetEvent<LocalizationChangingEvent>().Subscribe(this.OnLocalizationChanging);

            // Loaded and Unloaded set up and tear down the header menu and the drag and drop
            // handlers.
            Loaded += this.OnLoaded;
            Unloaded += this.OnUnloaded;

            DataLoaded += this.OnDataLoaded;
            this.Filtered += this.OnFiltered;

            this.ElementExporting += this.OnElementExporting;
            // Keeps the IsSorted dependency property in step with the sort descriptor count.
            SortDescriptors.CollectionChanged += this.SortDescriptors_CollectionChanged;
        }

        /// <summary>
        ///     Gets the properties.
        /// </summary>
        public object Properties
        {
            get
            {
                // Untyped value, stored and returned as is with no change callback.
                return GetValue(PropertiesProperty);
            }

            set
            {
                SetValue(PropertiesProperty, value);
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether show header context menu.
        /// </summary>
        public bool ShowHeaderContextMenu
        {
            get
            {
                return (bool)GetValue(ShowHeaderContextMenuProperty);
            }

            set
            {
                SetValue(ShowHeaderContextMenuProperty, value);
            }
        }

        /// <summary>
        ///     Gets a value indicating whether hide menu.
        /// </summary>
        protected virtual bool IsHideMenu
        {
            get
            {
                // The menu is hidden in child grids even when ShowHeaderContextMenu is true.
                return this.IsChildGrid || !this.ShowHeaderContextMenu;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether is child grid.
        /// </summary>
        public bool IsChildGrid
        {
            get
            {
                return (bool)GetValue(IsChildGridProperty);
            }

            set
            {
                SetValue(IsChildGridProperty, value);
            }
        }

        private static ILogger Logger
        {
            get
            {
                // Resolved from the service locator on every access, not cached.
                return ServiceLocator.Current.GetInstance<ILogger>();
            }
        }

        /// <summary>
        ///     Gets the grid rows.
        /// </summary>
        public IEnumerable<GridViewRow> GridRows
        {
            get
            {
                // The virtualizing panel is looked up once and cached. If it is not found yet, the
                // search is retried on the next access.
                this._panel = this._panel ?? this.ChildrenOfType<GridViewVirtualizingPanel>().FirstOrDefault();

                // Without a panel, rows are searched from the grid itself, which can include rows
                // of nested grids in the visual tree.
                return this._panel != null ? this._panel.ChildrenOfType<GridViewRow>() : this.ChildrenOfType<GridViewRow>();
            }
        }

        /// <summary>
        ///     Gets or sets the state.
        /// </summary>
        public GridState State
        {
            get
            {
                return (GridState)GetValue(StateProperty);
            }

            set
            {
                SetValue(StateProperty, value);
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether is sorted.
        /// </summary>
        public bool IsSorted
        {
            get
            {
                return (bool)GetValue(IsSortedProperty);
            }

            set
            {
                SetValue(IsSortedProperty, value);
            }
        }

        /// <summary>
        ///     Gets the size all columns fit command.
        /// </summary>
        public IDelegateCommand SizeAllColumnsFitCommand { get; }

        /// <summary>
        ///     Gets the auto size columns command.
        /// </summary>
        public IDelegateCommand AutoSizeColumnsCommand { get; }

        /// <summary>
        ///     Applies the filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        public void ApplyFilter(FilterInfo filter)
        {
            // An unknown tag is ignored. Missing field filters are left unset and inactive, and
            // distinct values replace any existing ones.
            var column = this.Columns[filter.Tag];
            // A column lookup that finds nothing for the tag makes the call a no-op.
            if (column == null)
            {
                return;
            }

            var columnFilter = column.ColumnFilterDescriptor;

            // Suspending notifications batches the operator, field and distinct value changes
            // until ResumeNotifications, so they are applied together.
            columnFilter.SuspendNotifications();

            columnFilter.FieldFilter.LogicalOperator = filter.FilterLogicalOperator;

            // A null Filters1 resets the first field filter to UnsetValue, with case sensitivity
            // off and IsEqualTo. This is the same neutral form ResetFieldFilter produces.
            columnFilter.FieldFilter.Filter1.Value = filter.Filters1 != null ? (object)filter.Filters1.Value : OperatorValueFilterDescriptorBase.UnsetValue;
            columnFilter.FieldFilter.Filter1.IsCaseSensitive = filter.Filters1?.IsCaseSensitive ?? false;
            columnFilter.FieldFilter.Filter1.Operator = filter.Filters1?.Operator ?? FilterOperator.IsEqualTo;

            columnFilter.FieldFilter.Filter2.Value = filter.Filters2 != null ? (object)filter.Filters2.Value : OperatorValueFilterDescriptorBase.UnsetValue;
            columnFilter.FieldFilter.Filter2.IsCaseSensitive = filter.Filters2?.IsCaseSensitive ?? false;
            columnFilter.FieldFilter.Filter2.Operator = filter.Filters2?.Operator ?? FilterOperator.IsEqualTo;

            // Distinct values are replaced, not merged. An empty Filters array leaves no distinct
            // values selected.
            columnFilter.DistinctFilter.Clear();
            foreach (var value in filter.Filters)
            {
                columnFilter.DistinctFilter.AddDistinctValue(value);
            }

            columnFilter.ResumeNotifications();
        }

        /// <summary>
        ///     Gets the filter.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <returns>The <see cref="FilterInfo" />.</returns>
        public FilterInfo GetFilter(string tag)
        {
            // Returns null for an unknown tag or a column that cannot be filtered. GetFilters
            // relies on this null to skip such columns.
            var column = this.Columns[tag];
            if (column == null || !column.IsFilterable)
            {
                return null;
            }

            var columnFilter = new FilterInfo
            {
                Tag = column.Tag as string
            };

            var filter = column.ColumnFilterDescriptor;

            // The distinct values are copied into an array, so the returned FilterInfo does not
            // track later changes to the column filter.
            columnFilter.Filters = filter.DistinctFilter.DistinctValues.ToArray();

            // An inactive field filter leaves Filters1 or Filters2 null. This is the same shape
            // ApplyFilter reads as "unset".
            if (filter.FieldFilter.Filter1.IsActive)
            {
                columnFilter.Filters1 = ToColumnFilter(filter.FieldFilter.Filter1);
            }

            if (filter.FieldFilter.Filter2.IsActive)
            {
                columnFilter.Filters2 = ToColumnFilter(filter.FieldFilter.Filter2);
            }

            // The logical operator is copied even when neither field filter is active.
            columnFilter.FilterLogicalOperator = filter.FieldFilter.LogicalOperator;
            return columnFilter;
        }

        /// <summary>
        ///     Gets the filters.
        /// </summary>
        /// <returns>The
        ///     <see>
        ///         <cref>IEnumerable</cref>
        ///     </see>
        ///     .
        /// </returns>
        public IEnumerable<FilterInfo> GetFilters()
        {
            // Clearing the shared list means a result returned by an earlier call is emptied and
            // refilled by this call.
            this._filters.Clear();

            foreach (var column in this.Columns)
            {
                var info = this.GetFilter(column.Tag as string);
                // Only columns with an active field filter or at least one distinct value are
                // reported. For example, a column with only the logical operator set is left out.
                if (info != null && (info.Filters1 != null || info.Filters2 != null || info.Filters.Length > 0))
                {
                    this._filters.Add(info);
                }
            }

            return this._filters;
        }

        /// <summary>
        ///     Clears the filters.
        /// </summary>
        public void ClearFilters()
        {
            // The grid-level descriptors and every column's own filters are cleared inside one
            // suspended block, so the grid is refiltered after ResumeNotifications rather than
            // once per column.
            this.FilterDescriptors.SuspendNotifications();
            this.FilterDescriptors.Clear();

            foreach (var column in this.Columns)
            {
                column.ClearFilters();
            }

            this.FilterDescriptors.ResumeNotifications();
        }

        /// <summary>
        ///     Sets the field filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        public void SetFieldFilter(OperatorValueFilter filter)
        {
            // Unknown tags are ignored. Only the field filter named by filter.FieldFilter is
            // changed, and the other one keeps its value.
            var column = this.Columns[filter.Tag];
            if (column == null)
            {
                return;
            }

            var columnFilter = column.ColumnFilterDescriptor;

            columnFilter.SuspendNotifications();

            // A FieldFilter value other than Filter1 or Filter2 changes neither field filter, but
            // the logical operator below is still set.
            switch (filter.FieldFilter)
            {
                case FieldFilter.Filter2:
                    columnFilter.FieldFilter.Filter2.Value = filter.Value;
                    columnFilter.FieldFilter.Filter2.IsCaseSensitive = filter.IsCaseSensitive;
                    columnFilter.FieldFilter.Filter2.Operator = filter.Operator;
                    break;

                case FieldFilter.Filter1:
                    columnFilter.FieldFilter.Filter1.Value = filter.Value;
                    columnFilter.FieldFilter.Filter1.IsCaseSensitive = filter.IsCaseSensitive;
                    columnFilter.FieldFilter.Filter1.Operator = filter.Operator;
                    break;
            }

            // The logical operator is set for every call, whichever field filter was targeted.
            columnFilter.FieldFilter.LogicalOperator = filter.LogicalOperator;

            columnFilter.ResumeNotifications();
        }

        /// <summary>
        ///     Resets the field filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        public void ResetFieldFilter(OperatorValueFilter filter)
        {
            // Unknown tags are ignored, as in SetFieldFilter.
            var column = this.Columns[filter.Tag];
            if (column == null)
            {
                return;
            }

            var columnFilter = column.ColumnFilterDescriptor;

            columnFilter.SuspendNotifications();

            switch (filter.FieldFilter)
            {
                // Resetting sets the value to UnsetValue and the operator to IsEqualTo. Case
                // sensitivity and the logical operator are left as they were.
                case FieldFilter.Filter2:
                    columnFilter.FieldFilter.Filter2.Value = OperatorValueFilterDescriptorBase.UnsetValue;
                    columnFilter.FieldFilter.Filter2.Operator = FilterOperator.IsEqualTo;
                    break;

                case FieldFilter.Filter1:
                    columnFilter.FieldFilter.Filter1.Value = OperatorValueFilterDescriptorBase.UnsetValue;
                    columnFilter.FieldFilter.Filter1.Operator = FilterOperator.IsEqualTo;
                    break;
            }

            columnFilter.ResumeNotifications();
        }

        /// <summary>
        ///     Resorts this instance.
        /// </summary>
        public void Resort()
        {
            // Find any sorting already in force on the RadGridView
            if (SortDescriptors.Count > 0)
            {
                // Get the 1st one in use
                var sd = SortDescriptors[0];

                // Force the RadGridView component to re-sort the grid's contents by re-assigning the same instance
                SortDescriptors[0] = sd;
            }
        }

        /// <summary>
        ///     Creates the menu.
        /// </summary>
        public void CreateMenu()
        {
            // Runs from both OnApplyTemplate and OnLoaded. It does nothing until the header row
            // exists and has cells. The null check on the existing menu keeps a second call from
            // attaching another one.
            if (this._headerRow != null && !this._headerRow.Cells.IsEmpty())
            {
                if (RadContextMenu.GetContextMenu(this._headerRow) == null)
                {
                    // CreateContextMenu returns a collapsed menu when IsHideMenu is true. A hidden
                    // grid therefore still gets a menu, and later calls see it and do not add
                    // another.
                    RadContextMenu.SetContextMenu(this._headerRow, this.CreateContextMenu());
                }
            }
        }

        private void OnElementExporting(object sender, GridViewElementExportingEventArgs e)
        {
            // Cells whose export value is a TextBlock are exported as the block's text instead of
            // the element itself.
            if (e.Value is TextBlock value)
            {
                e.Value = value.Text;
            }
        }

        private void OnFiltered(object sender, GridViewFilteredEventArgs e)
        {
            // After each filter pass, the grid scrolls back to the selected item if one is
            // selected.
            if (this.SelectedItem != null)
            {
                this.ScrollIntoView(this.SelectedItem);
            }
        }

        private void SortDescriptors_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // True while at least one sort descriptor exists, and false after the last one is
            // removed.
            this.IsSorted = this.SortDescriptors.Count > 0;
        }

        private void OnLocalizationChanging(LocalizationChangingEventArgs args)
        {
            // The layout is saved before localization changes, because column headers and
            // filtering controls are rebuilt afterwards.
            this.SaveState();
        }

        private void OnLocalizationChanged(EventArgs args)
        {
            // Each filterable column gets a new FilteringControl, so its texts follow the new
            // language. IsActive is copied from the column's current filter descriptor, so an
            // applied filter still shows as active.
            foreach (var column in this.Columns)
            {
                if (column.IsFilterable)
                {
                    column.FilteringControl = new FilteringControl { IsActive = column.ColumnFilterDescriptor.IsActive };
                }
            }
        }

        private void OnBeforeThemeChanged(object args)
        {
            this.SaveState();
        }

        private void OnSaveGridState(GridState state)
        {
            // Compared with ==, so only the grid holding this state saves. Other grids receiving
            // the same event ignore it.
            if (this.State == state)
            {
                this.SaveState();
            }
        }

        /// <inheritdoc />
        /// <summary>
        ///     Occurs on visual element created under context of this grid view.
        /// </summary>
        public override void OnApplyTemplate()
        {
            try
            {
                // The base template is applied first, so the header row template part exists
                // before it is looked up.
                base.OnApplyTemplate();
                this._headerRow = this.GetTemplateChild("PART_HeaderRow") as GridViewHeaderRow;
                this.CreateMenu();
            }
            catch (ArgumentException exception)
            {
                // Any ArgumentException from template application or menu creation is rethrown as
                // a CiGridException carrying this grid and the original exception.
                throw new CiGridException("GridViewDataControl_DuplicateDisplayIndex intercepted.", this, exception);
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // Drag handlers are removed on unload and added back in OnLoaded, so an unloaded grid
            // keeps no DragDropManager subscriptions.
            if (this.IsAllowDrag)
            {
                this.CleanUpDragAndDrop();
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Computed at each load from the columns' current widths. A column that later gets a
            // pixel width through DoFixWith no longer counts as Auto on the next load.
            this._hasAutosizeColumn = this.Columns.OfType<GridViewColumn>().Any(
                c => c.IsVisible && c.Width.IsAuto);
            this.CreateMenu();

            if (this.IsAllowDrag)
            {
                this.InitializeDragAndDrop();
            }
        }

        private void OnDataLoaded(object sender, EventArgs e)
        {
            // Width correction runs on each data load, but it only takes effect while _firstLoad
            // is still true.
            this.AutoCorrectColumnWidth(this.State);

            // A load with no items keeps _firstLoad set, so columns are still fitted when the
            // first non-empty data arrives.
            if (!this.Items.IsEmpty)
            {
                this._firstLoad = false;
            }
        }

        private void AutoCorrectColumnWidth(GridState state)
        {
            // A missing state, or one that does not ask for autosizing, leaves column widths
            // alone.
            if (state == null || !state.NeedAutosizeColumns)
            {
                return;
            }

            // Fits columns either on the state's initial load or when the grid has an Auto-width
            // column. In both cases this happens only before the first non-empty data load.
            if (state.InitialLoad || this._hasAutosizeColumn)
            {
                if (this._firstLoad)
                {
                    this.OnSizeAllColumnsFitCommand();
                }
            }
        }

        /// <summary>
        /// Each new State value triggers a restore. SaveState's own assignment of a new GridState
        /// is skipped through _ingoreStateChange.
        /// </summary>
        private static void OnStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CiGridView)?.RestoreState();
        }

        private void OnSaveWorkspace(Workspace workspace)
        {
            this.SaveState();
        }

        private void OnSizeColumnFitCommand(RadContextMenu menu)
        {
            // The menu's clicked element identifies the header cell under the right-click. The
            // command does nothing when the click was not on a header cell.
            var element = menu.GetClickedElement<GridViewHeaderCell>();
            if (element == null)
            {
                return;
            }

            // The column is set to Auto, and FixWidth then pins it to the width layout gives it.
            SetColumnAutoWidth(element.Column);

            this.FixWidth();
        }

        private void OnAutoSizeColumnsCommand()
        {
            // Hidden columns keep their widths.
            var columns = this.Columns.OfType<GridViewColumn>().Where(c => c.IsVisible);
            foreach (var column in columns)
            {
                SetColumnAutoWidth(column);
            }
        }

        private void OnSizeAllColumnsFitCommand()
        {
            this.OnAutoSizeColumnsCommand();
            // FixWidth is queued after the Auto widths are set, so the pixel widths are read after
            // layout has measured the content.
            this.FixWidth();
        }

        /// <summary>
        ///     Gets or sets a value indicating whether is allow drag.
        /// </summary>
        public bool IsAllowDrag
        {
            get
            {
                return (bool)GetValue(IsAllowDragProperty);
            }

            set
            {
                SetValue(IsAllowDragProperty, value);
            }
        }

        /// <summary>
        /// Turning the property on or off immediately adds or removes the drag handlers. OnLoaded
        /// and OnUnloaded repeat this on each load cycle.
        /// </summary>
        private static void OnIsAllowDragChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is CiGridView view))
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                view.InitializeDragAndDrop();
            }
            else
            {
                view.CleanUpDragAndDrop();
            }
        }

        private void CleanUpDragAndDrop()
        {
            // The grid-level drag handlers are removed along with the row events. Handlers already
            // attached to realized rows are removed by OnRowUnloaded.
            this.RowLoaded -= this.OnRowLoaded;
            this.RowUnloaded -= this.OnRowUnloaded;

            this.UnsubscribeFromDragDropEvents();
        }

        private void InitializeDragAndDrop()
        {
            // Each handler is removed before it is added. This makes repeated calls, from both the
            // property callback and OnLoaded, leave exactly one subscription.
            this.RowLoaded -= this.OnRowLoaded;
            this.RowLoaded += this.OnRowLoaded;

            this.RowUnloaded -= this.OnRowUnloaded;
            this.RowUnloaded += this.OnRowUnloaded;

            // The grid-level drag handlers are removed and then added again for the same reason.
            this.UnsubscribeFromDragDropEvents();

            this.SubscribeToDragDropEvents();
        }

        private void OnRowUnloaded(object sender, RowUnloadedEventArgs e)
        {
            // Header, new-item and footer rows never got a drag over handler, so there is nothing
            // to remove.
            if (e.Row is GridViewHeaderRow || e.Row is GridViewNewRow || e.Row is GridViewFooterRow)
            {
                return;
            }

            // Removes the per-row handler when virtualization unloads a row, so recycled
            // containers do not collect handlers.
            DragDropManager.RemoveDragOverHandler(e.Row as GridViewRow, this.OnRowDragOver);
        }

        /// <summary>
        ///     The on row loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnRowLoaded(object sender, RowLoadedEventArgs e)
        {
            // Only data rows take part in drag over. Header, new-item and footer rows are skipped.
            if (e.Row is GridViewHeaderRow || e.Row is GridViewNewRow || e.Row is GridViewFooterRow)
            {
                return;
            }

            var row = e.Row as GridViewRow;
            // The row's own parent grid decides whether it accepts drops. If that grid has
            // AllowDrop off, the row gets no handler, and drag over is handled only at grid level.
            var grid = row?.GetVisualParent<RadGridView>();

            if (grid == null || !grid.AllowDrop)
            {
                return;
            }

            // Remove then add keeps one handler per row even when the same container is loaded
            // again.
            DragDropManager.RemoveDragOverHandler(row, this.OnRowDragOver);
            DragDropManager.AddDragOverHandler(row, this.OnRowDragOver);
        }

        /// <summary>
        ///     The subscribe to drag drop events.
        /// </summary>
        private void SubscribeToDragDropEvents()
        {
            // All six handlers are attached to the grid itself. Drag over and leave work at grid
            // level, while per-row placement is added by OnRowLoaded.
            DragDropManager.AddDragOverHandler(this, this.OnGridDragOver);
            DragDropManager.AddDragInitializeHandler(this, this.OnDragInitialize);
            DragDropManager.AddGiveFeedbackHandler(this, OnGiveFeedback);
            DragDropManager.AddDropHandler(this, this.OnDrop);
            DragDropManager.AddDragDropCompletedHandler(this, this.OnDropCompleted);
            DragDropManager.AddDragLeaveHandler(this, this.OnDragLeave);
        }

        /// <summary>
        ///     The unsubscribe from drag drop events.
        /// </summary>
        private void UnsubscribeFromDragDropEvents()
        {
            DragDropManager.RemoveDragOverHandler(this, this.OnGridDragOver);
            DragDropManager.RemoveDragInitializeHandler(this, this.OnDragInitialize);
            DragDropManager.RemoveGiveFeedbackHandler(this, OnGiveFeedback);
            DragDropManager.RemoveDropHandler(this, this.OnDrop);
            DragDropManager.RemoveDragDropCompletedHandler(this, this.OnDropCompleted);
            DragDropManager.RemoveDragLeaveHandler(this, this.OnDragLeave);
        }

        /// <summary>
        ///     The on drag initialize.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnDragInitialize(object sender, DragInitializeEventArgs e)
        {
            // The drag can start on any element inside a row, so the row is found by walking up
            // from the original source. The row resizer part is excluded so that resizing a row
            // does not start a drag.
            var sourceRow = e.OriginalSource as GridViewRow ?? (e.OriginalSource as FrameworkElement)?.ParentOfType<GridViewRow>();
            if (sourceRow == null || sourceRow.Name == "PART_RowResizer")
            {
                return;
            }

            // The details object is resolved from the service locator and records this grid as
            // Parent. OnDrop and the drag over handlers compare against Parent to tell a reorder
            // within the grid from a move to another grid.
            var details = ServiceLocator.Current.GetInstance<DropIndicationDetails>();
            details.Parent = sender;

            var draggedItem = sourceRow.Item;
            details.CurrentDraggedItem = draggedItem;

            // The payload carries both the dragged item and the details. The drag over, drop and
            // completed handlers read them back through DraggingHelper.
            var payload = DragDropPayloadManager.GeneratePayload(null);

            payload.SetData(DraggingHelper.DraggedItem, draggedItem);
            payload.SetData(DraggingHelper.DropDetails, details);
            e.Data = payload;

            // The drag visual shows the details object through the application-wide
            // DraggedItemTemplate resource. If that resource is missing or is not a DataTemplate,
            // the template is null.
            e.DragVisual = new DragVisual { Content = details, ContentTemplate = Application.Current.Resources["DraggedItemTemplate"] as DataTemplate };

            // Offsetting by the start point keeps the visual at the same position relative to the
            // cursor as where the row was grabbed.
            e.DragVisualOffset = e.RelativeStartPoint;

            e.AllowedEffects = DragDropEffects.All;
        }

        private static void OnGiveFeedback(object sender, Telerik.Windows.DragDrop.GiveFeedbackEventArgs e)
        {
            // Marking the event handled with an arrow cursor replaces the default drag cursors.
            e.SetCursor(Cursors.Arrow);
            e.Handled = true;
        }

        private void OnDropCompleted(object sender, DragDropCompletedEventArgs e)
        {
            // OnDrop may store a follow-up action in the drag data. The action is run after the
            // drag has finished, at Background priority on this grid's dispatcher.
            var action = DraggingHelper.GetOnDropAction(e);
            if (action == null)
            {
                return;
            }

            this.Dispatcher.BeginInvoke(DispatcherPriority.Background, action);
        }

        private void OnDrop(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
        {
            var dragged = DraggingHelper.GetDraggedItem(e);
            var details = DraggingHelper.GetDetails(e);

            // Nothing happens without a dragged item and details, or when a drag over handler has
            // set the effect to None.
            if (details == null || dragged == null || e.Effects == DragDropEffects.None)
            {
                return;
            }

            // Sender equal to details.Parent means the drop landed on the grid the drag started
            // from, so it is treated as a reorder.
            if (sender == details.Parent)
            {
                if (!(this.ItemsSource is IDraggableCollection model))
                {
                    return;
                }

                // Clamps the computed index. For example, with 4 items, DropIndex -1 becomes 0,
                // and DropIndex 7 (greater than 3) becomes 4, which is the end of the list.
                // Indexes from 0 to 3 pass through unchanged.
                var index = details.DropIndex < 0 ? 0 : details.DropIndex;
                index = details.DropIndex > (model.Count - 1) ? model.Count : index;

                model.Drop(dragged, index);
            }
            else if (this.DataContext is IDropDestination model)
            {
                if (!model.CanDrop(details))
                {
                    return;
                }

                // A non-null action returned by the destination is stored in the drag data, so
                // OnDropCompleted can run it once the drag operation ends.
                var action = model.Drop(details);
                if (action != null)
                {
                    ((System.Windows.DataObject)e.Data).SetData(DraggingHelper.OnDropAction, action);
                }
            }
        }

        /// <summary>
        ///     The on grid drag over.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnGridDragOver(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
        {
            // Grid-level drag over runs when no row handler has taken over. It targets the grid as
            // a whole and drops at the end.
            var source = sender as RadGridView;
            var details = DraggingHelper.GetDetails(e);
            var destination = this.DataContext as IDropDestination;

            // An effect of Move is left alone. OnRowDragOver sets Move when it accepts a position
            // over a row, and this handler must not overwrite that row placement.
            if (details == null || source == null || destination == null || e.Effects == DragDropEffects.Move)
            {
                return;
            }

            // A grid with AllowDrop off shows no drop target and refuses the drop.
            if (!source.AllowDrop)
            {
                DenyDrop(e, details);
                return;
            }

            // Drop destination is same parent grid, disallow
            if ((source == details.Parent) || !destination.CanDrop(details))
            {
                DenyDragInsideGrid(e, details, destination);
                return;
            }

            // An accepted grid-level drop is shown against the panel title and placed after the
            // last item. For example, 6 items give DropIndex 6.
            details.CurrentDraggedOverItem = destination.PanelTitle;
            details.CurrentDropPosition = DropPosition.After;
            details.DropIndex = source.Items.Count;
        }

        /// <summary>
        ///     The on drag leave.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnDragLeave(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
        {
            // Leaving the grid clears the drop indication unless a row handler has set the effect
            // to Move.
            var source = sender as RadGridView;
            var details = DraggingHelper.GetDetails(e);
            var destination = this.DataContext as IDropDestination;

            if (details == null || source == null || destination == null || e.Effects == DragDropEffects.Move)
            {
                return;
            }

            DenyDrop(e, details);
        }

        private static void DenyDrop(Telerik.Windows.DragDrop.DragEventArgs e, DropIndicationDetails details)
        {
            // Clears the indication text and position and refuses the drop. DenyDragInsideGrid
            // instead keeps showing the panel title.
            details.CurrentDraggedOverItem = string.Empty;
            details.CurrentDropPosition = DropPosition.Undefined;

            e.Effects = DragDropEffects.None;
            e.Handled = true;
        }

        /// <summary>
        ///     The on row drag over.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnRowDragOver(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
        {
            // Row-level drag over computes where among the items the drop would land. It sets the
            // effect to Move, which the grid-level handlers then leave alone.
            var row = sender as GridViewRow;
            var details = DraggingHelper.GetDetails(e);

            var destination = this.DataContext as IDropDestination;

            if (details == null || row?.GridViewDataControl == null || destination == null)
            {
                return;
            }

            e.Effects = DragDropEffects.Move;
            details.CurrentDraggedOverItem = row.DataContext;
            // A drag whose row belongs to the grid recorded as Parent is a reorder. It needs
            // AllowDrop and CanDropInside. A drag from another grid needs CanDrop.
            var sameGrid = row.ParentOfType<RadGridView>() == details.Parent;

            // Drop destination is same parent grid, disallow
            if (sameGrid)
            {
                if (!this.AllowDrop || !destination.CanDropInside(details))
                {
                    DenyDragInsideGrid(e, details, destination);
                    return;
                }
            }
            else if (!destination.CanDrop(details))
            {
                DenyDragInsideGrid(e, details, destination);
                return;
            }

            // The upper half of the row means before it, and the lower half means after it.
            details.CurrentDropPosition = GetDropPositionFromPoint(e.GetPosition(row), row);

            var index = this.Items.IndexOf(row.DataContext);

            // The last row with an after position is handled apart. With 5 items and the cursor
            // low on row 4, DropIndex is 4 for a reorder within this grid and 5 for a drag from
            // another grid.
            if (index >= row.GridViewDataControl.Items.Count - 1 && details.CurrentDropPosition == DropPosition.AfterDropedElement)
            {
                details.DropIndex = sameGrid ? index : index + 1;
                return;
            }

            if (sameGrid)
            {
                // In the same grid, the hovered index is lowered by one when the dragged item sits
                // above it, because removing the dragged item shifts later items up. For example,
                // dragging item 1 onto the lower half of row 4 gives index 3 and then DropIndex 4.
                // Dragging item 6 onto the upper half of row 4 gives DropIndex 4.
                index = this.Items.IndexOf(DraggingHelper.GetDraggedItem(e)) > index ? index : index - 1;
            }

            // Before keeps the index, and after adds one.
            details.DropIndex = details.CurrentDropPosition == DropPosition.BeforeDropedElement ? index : index + 1;
        }

        private static void DenyDragInsideGrid(Telerik.Windows.DragDrop.DragEventArgs e, DropIndicationDetails details, IDropDestination panel)
        {
            // Refuses the drop while still showing the destination panel title and an after
            // position as the target.
            details.CurrentDraggedOverItem = panel.PanelTitle;
            details.CurrentDropPosition = DropPosition.After;
            e.Effects = DragDropEffects.None;
            e.Handled = true;
        }

        /// <summary>
        ///     The get drop position from point.
        /// </summary>
        /// <param name="absoluteMousePosition">The absolute mouse position.</param>
        /// <param name="row">The row.</param>
        /// <returns>The
        ///     <see cref="DropPosition" />.
        /// </returns>
        private static DropPosition GetDropPositionFromPoint(Point absoluteMousePosition, GridViewRow row)
        {
            if (row != null)
            {
                // For example, with a row 30 pixels high, Y 10 gives BeforeDropedElement and Y 20
                // gives AfterDropedElement. Without a row, the result is After.
                return absoluteMousePosition.Y < row.ActualHeight / 2 ? DropPosition.BeforeDropedElement : DropPosition.AfterDropedElement;
            }

            return DropPosition.After;
        }

        private void FixWidth()
        {
            // Queued at Background priority, so the layout pass that measures the Auto widths has
            // run before DoFixWith reads ActualWidth.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(this.DoFixWith));
        }

        private void DoFixWith()
        {
            foreach (var column in this.Columns)
            {
                if (column.IsVisible)
                {
                    if (column.Width.IsAuto)
                    {
                        // Visible Auto columns are replaced with a pixel width equal to their
                        // measured width. The fitted size then stays fixed when the content
                        // changes.
                        column.Width = new GridViewLength(column.ActualWidth, GridViewLengthUnitType.Pixel);
                    }
                }
            }
        }

        private static void SetColumnAutoWidth(GridViewColumn column)
        {
            // An Auto length lets the grid size the column to its content. The value 0 is ignored
            // for Auto.
            column.Width = new GridViewLength(0, GridViewLengthUnitType.Auto);
        }

        /// <summary>
        ///     Saves the state.
        /// </summary>
        public void SaveState()
        {
            // Child grids never write state. Their layout is only restored.
            if (this.IsChildGrid)
            {
                return;
            }

            var state = this.State;
            if (state == null)
            {
                // The flag is set before the assignment, because assigning State fires
                // OnStateChanged and therefore RestoreState. The flag makes that one restore
                // return at once.
                this._ingoreStateChange = true;
                this.State = state = new GridState();
            }

            foreach (var column in this.Columns)
            {
                // Columns are keyed by their string tag. Untagged or blank-tagged columns are not
                // saved, and a saved entry for a tag is overwritten on every save.
                if (column.Tag is string tag && !string.IsNullOrWhiteSpace(tag))
                {
                    state.Columns[tag] = new ColumnState(column);
                }
            }

            // Sorting is replaced as a whole by the current sort descriptors, in their current
            // order.
            state.Sorting = this.SortDescriptors.Select(SortingState.Create).ToArray();
        }

        /// <summary>
        ///     Restores the state.
        /// </summary>
        protected virtual void RestoreState()
        {
            // Consumes the one-shot flag set by SaveState, so only the state-change callback that
            // follows SaveState's assignment is skipped.
            if (this._ingoreStateChange)
            {
                this._ingoreStateChange = false;
                return;
            }

            var state = this.State;
            // A null state or a state without a column map leaves the grid unchanged.
            if (state?.Columns == null)
            {
                return;
            }

            // Child grids restore only their columns. Parent grids also restore sorting.
            if (this.IsChildGrid)
            {
                this.RestoreColumnsState(state);
            }
            else
            {
                this.RestoreParentGrid(state);
            }
        }

        private void RestoreParentGrid(GridState gridState)
        {
            this.RestoreColumnsState(gridState);

            // Sorting is not restored when the state has none or when it is marked as an initial
            // load. The grid's current sort descriptors are then kept.
            if (gridState.Sorting == null || this.State?.InitialLoad == true)
            {
                return;
            }

            // The descriptors are cleared and rebuilt inside a suspended block, so the grid
            // re-sorts once after ResumeNotifications.
            this.SortDescriptors.SuspendNotifications();
            this.SortDescriptors.Clear();
            foreach (var state in gridState.Sorting.OrEmptyIfNull())
            {
                ISortDescriptor sd;
                // A saved column tag gives a ColumnSortDescriptor tied to the matching column.
                // Without a tag, the sort is recreated by member name.
                if (!string.IsNullOrEmpty(state.ColumnTag))
                {
                    sd = new ColumnSortDescriptor { SortDirection = state.Direction, Column = RadGridViewHelper.FindColumn(this, state.ColumnTag) };
                }
                else
                {
                    sd = new SortDescriptor { SortDirection = state.Direction, Member = state.Member };
                }

                this.SortDescriptors.Add(sd);
            }

            this.SortDescriptors.ResumeNotifications();
        }

        private void RestoreColumnsState(GridState gridState)
        {
            // Filters are cleared up front and reapplied per column in SetColumnState.
            // Notifications are resumed in finally, even when restoring fails partway.
            this.FilterDescriptors.SuspendNotifications();
            this.FilterDescriptors.Clear();
            try
            {
                var columnCount = this.Columns.Count;
                // Validity is checked once against the current columns. If the state is not valid,
                // visibility, width and filters are still applied but display indexes are left as
                // they are.
                var isValid = gridState.IsValid(this.Columns);
                for (var i = 0; i < columnCount; i++)
                {
                    var column = this.Columns[i];
                    var tag = column.Tag as string;
                    if (string.IsNullOrWhiteSpace(tag))
                    {
                        continue;
                    }

                    // A tagged column without saved state gets an empty ColumnState added, so the
                    // next save or menu lookup finds an entry for it. The column itself is not
                    // changed.
                    var state = gridState[tag];
                    if (state == null)
                    {
                        gridState.Columns.Add(tag, new ColumnState());
                        continue;
                    }

                    int? displayIndex = null;
                    if (isValid && state.IsVisible)
                    {
                        // A missing or -1 display index falls back to the column's current
                        // position i. For example, with 5 columns, a saved index of 7 is out of
                        // range, so it is reset to -1 in the state and i is used.
                        displayIndex = state.DisplayIndex ?? i;
                        if (displayIndex == -1)
                        {
                            displayIndex = i;
                        }

                        if (displayIndex >= columnCount)
                        {
                            state.DisplayIndex = -1;
                            displayIndex = i;
                        }
                    }

                    this.SetColumnState(column, state, displayIndex);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and ends the restore. Columns after the failing one keep
                // their current layout.
                Logger?.Error(ex);
            }
            finally
            {
                this.FilterDescriptors.ResumeNotifications();
            }
        }

        private void SetColumnState(GridViewColumn column, ColumnState state, int? diplayIndex)
        {
            // A column is shown only if its state is visible and not marked hidden. Hidden columns
            // are also left out of the visibility menu.
            column.IsVisible = !state.IsHidden && state.IsVisible;

            // A null index, from an invalid state or an invisible column, leaves the column's
            // display index unchanged.
            if (diplayIndex.HasValue)
            {
                column.DisplayIndex = diplayIndex.Value;
            }

            // Saved widths are applied only to resizable columns.
            if (state.Width != null && column.IsResizable)
            {
                column.Width = new GridViewLength(state.Width.Value, state.Width.Type);
            }

            // Column filters are always cleared first. A saved filter is reapplied only when
            // filtering is allowed and the column is filterable and visible.
            column.ClearFilters();
            if (this.IsFilteringAllowed && column.IsFilterable && column.IsVisible)
            {
                state.Filter?.Apply(column.ColumnFilterDescriptor);
            }
        }

        private RadContextMenu CreateContextMenu()
        {
            var menu = new RadContextMenu();

            // A hidden menu is still returned, but collapsed and empty. CreateMenu then sees a
            // menu on the header row and does not try again.
            if (this.IsHideMenu)
            {
                menu.Visibility = Visibility.Collapsed;
                return menu;
            }

            // The first three items are the single-column fit, the fit-all command and a
            // separator. Menu_Opening keeps exactly these three and rebuilds the rest.
            var sizeCommand = new RadMenuItem();
            DependencyObjectExtensions.SetLocalization(sizeCommand, HeaderedItemsControl.HeaderProperty, "Text_SizeColumnFit");
            sizeCommand.Command = this._sizeColumnFitCommand;
            // The menu itself is the parameter, so OnSizeColumnFitCommand can ask which header
            // cell was clicked.
            sizeCommand.CommandParameter = menu;
            menu.Items.Add(sizeCommand);

            var sizeAllCommand = new RadMenuItem();
            DependencyObjectExtensions.SetLocalization(sizeAllCommand, HeaderedItemsControl.HeaderProperty, "Text_SizeAllColumnsFit");
            sizeAllCommand.Command = this.SizeAllColumnsFitCommand;
            sizeAllCommand.CommandParameter = this;
            menu.Items.Add(sizeAllCommand);
            menu.Items.Add(new RadMenuItem { IsSeparator = true });

            menu.Opening += this.Menu_Opening;
            return menu;
        }

        /// <summary>
        ///     The menu_ opening.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void Menu_Opening(object sender, RadRoutedEventArgs e)
        {
            var menu = sender as RadContextMenu;
            if (menu == null)
            {
                return;
            }

            // Items after the first three are column entries from an earlier opening. They are
            // dropped so each opening lists the columns afresh, in their current order.
            if (menu.Items.Count > 3)
            {
                var items = menu.Items.OfType<RadMenuItem>().Take(3).ToArray();
                menu.Items.Clear();
                Array.ForEach(items, item => menu.Items.Add(item));
            }

            this.CreateColumnVisibilityContextMenu(menu);
        }

        private void CreateColumnVisibilityContextMenu(RadContextMenu menu)
        {
            // Columns are listed in display order. A column is skipped only when it has a tag and
            // its saved state marks it hidden. Untagged columns, and columns with no saved state,
            // are still listed.
            foreach (var column in this.Columns.OfType<GridViewColumn>().OrderBy(e => e.DisplayIndex))
            {
                if (column.Tag is string tag && !string.IsNullOrWhiteSpace(tag) && this.State != null)
                {
                    var state = this.State[tag];
                    if (state != null && state.IsHidden)
                    {
                        continue;
                    }
                }

                this.CreateItem(menu, column);
            }
        }

        /// <summary>
        ///     Handles context menu display.
        /// </summary>
        /// <param name="menu">The menu.</param>
        /// <param name="column">The column.</param>
        protected virtual void CreateItem(RadContextMenu menu, GridViewColumn column)
        {
            // Columns whose header gives neither a binding nor a non-blank string get no menu
            // entry.
            var item = CreateItem(column);
            if (item == null)
            {
                return;
            }

            // The two-way binding to IsVisible makes checking or unchecking the entry show or hide
            // the column. The check mark follows visibility changes made elsewhere.
            item.SetBinding(RadMenuItem.IsCheckedProperty, new Binding("IsVisible") { Source = column, Mode = BindingMode.TwoWay });
            menu.Items.Add(item);
        }

        /// <summary>
        ///     The create item.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <returns>The
        ///     <see cref="RadMenuItem" />.
        /// </returns>
        protected static RadMenuItem CreateItem(GridViewColumn column)
        {
            BindingExpression binding;
            // The header text is looked for as a binding on an image header's Text, on a
            // TextBlock's Text, or else on the column's Header property itself.
            if (column.Header is ColumnHeaderImage header)
            {
                binding = BindingOperations.GetBindingExpression(header, ColumnHeaderImage.TextProperty);
            }
            else if (column.Header is TextBlock block)
            {
                binding = BindingOperations.GetBindingExpression(block, TextBlock.TextProperty);
            }
            else
            {
                binding = BindingOperations.GetBindingExpression(column, GridViewColumn.HeaderProperty);
            }

            if (binding != null)
            {
                // The column's DataContext is passed on, so the cloned header binding sees the
                // same data as the column.
                var item = new RadMenuItem
                {
                    IsCheckable = true,
                    DataContext = column.DataContext
                };
                var newBinding = CloneBinding(binding);
                item.SetBinding(HeaderedItemsControl.HeaderProperty, newBinding);
                return item;
            }

            // in case header is plain string (no binding)
            var headerText = column.Header as string;
            // A plain string header is used as is. Any other header without a binding yields null,
            // and the column is not listed.
            return !string.IsNullOrWhiteSpace(headerText)
                ? new RadMenuItem
                {
                    IsCheckable = true,
                    Header = headerText
                }
                : null;
        }

        private static Binding CloneBinding(BindingExpression expression)
        {
            // Only the binding path and the resolved source item are carried over, and the copy is
            // always OneWay. Any other setting of the original binding is not copied.
            return new Binding(expression.ParentBinding.Path.Path)
            {
                Source = expression.DataItem,
                Mode = BindingMode.OneWay
            };
        }

        private static GALVENO.UI.Workspaces.FieldFilter ToColumnFilter(OperatorValueFilterDescriptorBase filter)
        {
            // Copies value, case sensitivity and operator into the workspace FieldFilter type that
            // FilterInfo stores.
            return new GALVENO.UI.Workspaces.FieldFilter
            {
                Value = filter.Value,
                IsCaseSensitive = filter.IsCaseSensitive,
                Operator = filter.Operator
            };
        }
    }
}
