// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the grid, a control showing a WPF DataGrid
// (so that it has no Columns or Items of WPF's own and XAML can fill its Columns). Its own columns are
// shown as text columns of the DataGrid, or as template columns where they have a CellTemplate; sort and
// filter descriptors are applied to the items' view; rows are reported through RowLoaded/RowUnloaded; it
// exports to CSV and HTML.
namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media;
    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.Data;

    /// <summary>
    /// A grid of items with its own columns, sort and filter descriptors.
    /// </summary>
    public class GridViewDataControl : Control
    {
        /// <summary>
        /// Background of every other row.
        /// </summary>
        public static readonly DependencyProperty AlternateRowBackgroundProperty = DependencyProperty.Register(nameof(AlternateRowBackground), typeof(Brush), typeof(GridViewDataControl), new PropertyMetadata(null, (d, e) => ((GridViewDataControl)d).grid.AlternatingRowBackground = (Brush)e.NewValue));

        /// <summary>
        /// The items.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(GridViewDataControl), new PropertyMetadata(null, (d, e) => ((GridViewDataControl)d).OnItemsSourceChanged()));

        /// <summary>
        /// The selected item.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(GridViewDataControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private readonly Dictionary<DataGridRow, GridViewRow> rows = new Dictionary<DataGridRow, GridViewRow>();

        private readonly DataGrid grid = new DataGrid { AutoGenerateColumns = false };

        /// <summary>
        /// Creates the grid.
        /// </summary>
        public GridViewDataControl()
        {
            this.AddVisualChild(this.grid);
            this.grid.SetBinding(DataGrid.SelectedItemProperty, new Binding(nameof(this.SelectedItem)) { Source = this, Mode = BindingMode.TwoWay });
            this.Items = new DataItemCollection(this.grid.Items);
            this.Columns.CollectionChanged += this.OnColumnsChanged;
            this.SortDescriptors.CollectionChanged += (s, e) => this.Resort();
            this.FilterDescriptors.CollectionChanged += (s, e) => this.Refilter();
            this.grid.LoadingRow += this.OnLoadingRow;
            this.grid.UnloadingRow += this.OnUnloadingRow;
            this.grid.Sorting += this.OnSorting;
            this.grid.BeginningEdit += (s, e) => this.RowInEditMode = this.rows.TryGetValue(e.Row, out var row) ? row : null;
            this.grid.RowEditEnding += (s, e) => this.RowInEditMode = null;
        }

        /// <summary>
        /// Raised when a row was made for an item.
        /// </summary>
        public event EventHandler<RowLoadedEventArgs> RowLoaded;

        /// <summary>
        /// Raised when a row stopped showing its item.
        /// </summary>
        public event EventHandler<RowUnloadedEventArgs> RowUnloaded;

        /// <summary>
        /// Raised when new items were set.
        /// </summary>
        public event EventHandler<EventArgs> DataLoaded;

        /// <summary>
        /// Raised after the items were filtered.
        /// </summary>
        public event EventHandler<GridViewFilteredEventArgs> Filtered;

        /// <summary>
        /// Raised before a column is sorted by a click on its header.
        /// </summary>
        public event EventHandler<GridViewSortingEventArgs> Sorting;

        /// <summary>
        /// Raised for each element written by an export.
        /// </summary>
        public event EventHandler<GridViewElementExportingEventArgs> ElementExporting;

        /// <summary>
        /// The grid's columns.
        /// </summary>
        public GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();

        /// <summary>
        /// The items shown.
        /// </summary>
        public DataItemCollection Items { get; }

        /// <summary>
        /// The items.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get => (IEnumerable)this.GetValue(ItemsSourceProperty);
            set => this.SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// The selected item.
        /// </summary>
        public object SelectedItem
        {
            get => this.GetValue(SelectedItemProperty);
            set => this.SetValue(SelectedItemProperty, value);
        }

        /// <summary>
        /// Whether the grid makes its own columns for the items (the stand-in makes none).
        /// </summary>
        public bool AutoGenerateColumns { get; set; }

        /// <summary>
        /// Whether the cells can't be edited.
        /// </summary>
        public bool IsReadOnly
        {
            get => this.grid.IsReadOnly;
            set => this.grid.IsReadOnly = value;
        }

        /// <summary>
        /// The number of leading columns that stay in place while scrolling.
        /// </summary>
        public int FrozenColumnCount
        {
            get => this.grid.FrozenColumnCount;
            set => this.grid.FrozenColumnCount = value;
        }

        /// <summary>
        /// The sort order.
        /// </summary>
        public DescriptorCollection<ISortDescriptor> SortDescriptors { get; } = new DescriptorCollection<ISortDescriptor>();

        /// <summary>
        /// Filters over the columns' own filters; an item must pass each one that is a column filter.
        /// </summary>
        public DescriptorCollection<object> FilterDescriptors { get; } = new DescriptorCollection<object>();

        /// <summary>
        /// Background of every other row.
        /// </summary>
        public Brush AlternateRowBackground
        {
            get => (Brush)this.GetValue(AlternateRowBackgroundProperty);
            set => this.SetValue(AlternateRowBackgroundProperty, value);
        }

        /// <summary>
        /// Whether the header row shows (and is exported).
        /// </summary>
        public bool ShowColumnHeaders
        {
            get => this.grid.HeadersVisibility.HasFlag(DataGridHeadersVisibility.Column);
            set => this.grid.HeadersVisibility = value ? DataGridHeadersVisibility.Column : DataGridHeadersVisibility.None;
        }

        /// <summary>
        /// Whether the footer row shows.
        /// </summary>
        public bool ShowColumnFooters { get; set; }

        /// <summary>
        /// Whether group footers show.
        /// </summary>
        public bool ShowGroupFooters { get; set; }

        /// <summary>
        /// Whether the user may filter.
        /// </summary>
        public bool IsFilteringAllowed { get; set; } = true;

        /// <summary>
        /// When the items are validated.
        /// </summary>
        public GridViewValidationMode ValidatesOnDataErrors { get; set; }

        /// <summary>
        /// What the items are asked for validation.
        /// </summary>
        public GridViewValidationType ValidationType { get; set; }

        /// <summary>
        /// Whether item changes are gathered before the grid updates.
        /// </summary>
        public bool IsPropertyChangedAggregationEnabled { get; set; }

        /// <summary>
        /// The row being edited, or null.
        /// </summary>
        public GridViewRow RowInEditMode { get; private set; }

        /// <summary>
        /// Adds a new item and starts editing it.
        /// </summary>
        public void BeginInsert()
        {
            if (((IEditableCollectionView)this.grid.Items).CanAddNew)
            {
                var item = ((IEditableCollectionView)this.grid.Items).AddNew();
                this.ScrollIntoView(item);
                this.SelectedItem = item;
                this.grid.BeginEdit();
            }
        }

        /// <summary>
        /// Scrolls the item into view.
        /// </summary>
        public void ScrollIntoView(object item)
        {
            this.grid.ScrollIntoView(item);
        }

        /// <summary>
        /// Scrolls the item into view, then hands its row to the callback once the row is laid out.
        /// </summary>
        public void ScrollIntoViewAsync(object item, Action<FrameworkElement> scrollFinishedCallback)
        {
            this.ScrollIntoView(item);
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                var container = this.grid.ItemContainerGenerator.ContainerFromItem(item) as DataGridRow;
                if (container != null && this.rows.TryGetValue(container, out var row))
                {
                    scrollFinishedCallback?.Invoke(row);
                }
            }), System.Windows.Threading.DispatcherPriority.Loaded);
        }

        /// <summary>
        /// Writes the shown items in the given format.
        /// </summary>
        public void Export(Stream stream, GridViewExportOptions options)
        {
            var writer = new StreamWriter(stream, options.Encoding ?? Encoding.UTF8, 4096, true);
            var columns = this.Columns.Where(c => c.IsVisible).OrderBy(c => c.DisplayIndex < 0 ? int.MaxValue : c.DisplayIndex).ToList();
            var html = options.Format == ExportFormat.Html;
            const string separator = ",";
            if (html)
            {
                writer.Write("<table" + this.Exporting(ExportElement.Table, this, null, out _) + ">");
            }

            if (options.ShowColumnHeaders)
            {
                this.WriteRow(writer, html, separator, ExportElement.HeaderRow, ExportElement.HeaderCell, null, columns.Select(c => (c, c.Header)));
            }

            foreach (var item in this.Items)
            {
                this.WriteRow(writer, html, separator, ExportElement.Row, ExportElement.Cell, item, columns.Select(c => (c, c.GetValueForItem(item))));
            }

            if (html)
            {
                writer.Write("</table>");
            }

            writer.Flush();
        }

        /// <summary>
        /// Writes the shown items on the grid's thread, then calls completed.
        /// </summary>
        public void ExportAsync(Stream stream, Action completed, GridViewExportOptions options, bool shouldDisposeStream)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.Export(stream, options);
                if (shouldDisposeStream)
                {
                    stream.Dispose();
                }

                completed?.Invoke();
            }));
        }

        internal void RefreshColumns()
        {
            this.grid.Columns.Clear();
            foreach (var column in this.Columns.Where(c => c.IsVisible).OrderBy(c => c.DisplayIndex < 0 ? int.MaxValue : c.DisplayIndex))
            {
                column.DataControl = this;
                var shown = column.CellTemplate != null
                    ? new DataGridTemplateColumn { CellTemplate = column.CellTemplate }
                    : (DataGridColumn)new DataGridTextColumn { Binding = (column as GridViewBoundColumnBase)?.DataMemberBinding };
                shown.Header = column.Header;
                shown.SortMemberPath = column.SortMemberPath ?? (column as GridViewBoundColumnBase)?.DataMemberBinding?.Path?.Path;
                shown.CanUserResize = column.IsResizable;
                if (column.Width.UnitType == GridViewLengthUnitType.Pixel)
                {
                    shown.Width = new DataGridLength(column.Width.Value);
                }

                column.Shown = shown;
                this.grid.Columns.Add(shown);
            }
        }

        internal void Refilter()
        {
            var filters = this.Columns.Select(c => c.ColumnFilterDescriptor).OfType<ColumnFilterDescriptor>().Where(f => f.IsActive).ToList();
            this.grid.Items.Filter = filters.Count == 0 ? (Predicate<object>)null : item => filters.All(f => f.Matches(item));
            this.Filtered?.Invoke(this, new GridViewFilteredEventArgs());
        }

        /// <summary>
        /// The shown DataGrid.
        /// </summary>
        protected override int VisualChildrenCount => 1;

        /// <summary>
        /// The shown DataGrid.
        /// </summary>
        protected override Visual GetVisualChild(int index) => this.grid;

        /// <summary>
        /// Raises DataLoaded for the new items.
        /// </summary>
        private void OnItemsSourceChanged()
        {
            this.grid.ItemsSource = this.ItemsSource;
            this.Resort();
            this.Refilter();
            this.DataLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises Sorting for the clicked column and puts its sort descriptor first unless cancelled.
        /// </summary>
        private void OnSorting(object sender, DataGridSortingEventArgs eventArgs)
        {
            eventArgs.Handled = true;
            var column = this.Columns.Where(c => c.IsVisible).ElementAtOrDefault(this.grid.Columns.IndexOf(eventArgs.Column));
            if (column == null)
            {
                return;
            }

            var current = this.SortDescriptors.OfType<ColumnSortDescriptor>().FirstOrDefault(d => d.Column == column);
            var old = current == null ? SortingState.None : current.SortDirection == ListSortDirection.Ascending ? SortingState.Ascending : SortingState.Descending;
            var args = new GridViewSortingEventArgs(column, old, old == SortingState.Ascending ? SortingState.Descending : old == SortingState.Descending ? SortingState.None : SortingState.Ascending);
            this.Sorting?.Invoke(this, args);
            if (args.Cancel)
            {
                return;
            }

            this.SortDescriptors.Clear();
            if (args.NewSortingState != SortingState.None)
            {
                this.SortDescriptors.Add(new ColumnSortDescriptor { Column = column, SortDirection = args.NewSortingState == SortingState.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending });
            }
        }

        private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.RefreshColumns();
        }

        private void Resort()
        {
            using (this.grid.Items.DeferRefresh())
            {
                this.grid.Items.SortDescriptions.Clear();
                foreach (var descriptor in this.SortDescriptors)
                {
                    var column = (descriptor as ColumnSortDescriptor)?.Column;
                    var path = (descriptor as SortDescriptor)?.Member ?? column?.SortMemberPath ?? (column as GridViewBoundColumnBase)?.DataMemberBinding?.Path?.Path;
                    if (path != null)
                    {
                        this.grid.Items.SortDescriptions.Add(new SortDescription(path, descriptor.SortDirection));
                    }
                }
            }
        }

        private void OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            var row = new GridViewRow { Item = e.Row.Item, DataContext = e.Row.Item, GridViewDataControl = this };
            this.rows[e.Row] = row;
            this.RowLoaded?.Invoke(this, new RowLoadedEventArgs(row, e.Row.Item));
        }

        private void OnUnloadingRow(object sender, DataGridRowEventArgs e)
        {
            if (this.rows.TryGetValue(e.Row, out var row))
            {
                this.rows.Remove(e.Row);
                this.RowUnloaded?.Invoke(this, new RowUnloadedEventArgs(row, row.Item));
            }
        }

        private string Exporting(ExportElement element, object context, object value, out object written)
        {
            var parameters = new GridViewHtmlVisualExportParameters();
            var args = new GridViewElementExportingEventArgs(element, context, value, parameters);
            this.ElementExporting?.Invoke(this, args);
            written = args.Value;
            var text = new StringBuilder();
            foreach (var attribute in parameters.Attributes)
            {
                text.Append($" {attribute.Key}=\"{WebUtility.HtmlEncode(attribute.Value)}\"");
            }

            var styles = parameters.Styles.Select(s => $"{s.Key}:{s.Value}").ToList();
            if (parameters.FontSize.HasValue)
            {
                styles.Add($"font-size:{parameters.FontSize.Value}px");
            }

            if (styles.Count > 0)
            {
                text.Append($" style=\"{string.Join(";", styles)}\"");
            }

            return text.ToString();
        }

        private void WriteRow(TextWriter writer, bool html, string separator, ExportElement rowElement, ExportElement cellElement, object item, IEnumerable<(GridViewColumn Column, object Value)> cells)
        {
            var rowAttributes = this.Exporting(rowElement, item, null, out _);
            var values = new List<string>();
            foreach (var cell in cells)
            {
                var attributes = this.Exporting(cellElement, cell.Column, cell.Value, out var written);
                var text = Convert.ToString(written, System.Globalization.CultureInfo.CurrentCulture) ?? string.Empty;
                values.Add(html
                    ? $"<td{attributes}>{WebUtility.HtmlEncode(text)}</td>"
                    : text.Contains(separator) || text.Contains("\"") || text.Contains("\n") ? "\"" + text.Replace("\"", "\"\"") + "\"" : text);
            }

            writer.Write(html ? $"<tr{rowAttributes}>{string.Concat(values)}</tr>" : string.Join(separator, values) + Environment.NewLine);
        }
    }
}
