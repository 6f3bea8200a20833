// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the grid column.
namespace Telerik.Windows.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Telerik.Windows.Controls.GridView;

    /// <summary>
    /// A column of a grid.
    /// </summary>
    public class GridViewColumn : FrameworkContentElement
    {
        /// <summary>
        /// The column's header.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(nameof(Header), typeof(object), typeof(GridViewColumn), new PropertyMetadata(null, OnShownChanged));

        /// <summary>
        /// Whether the column is shown.
        /// </summary>
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register(nameof(IsVisible), typeof(bool), typeof(GridViewColumn), new PropertyMetadata(true, OnShownChanged));

        /// <summary>
        /// The column's width.
        /// </summary>
        public static readonly DependencyProperty WidthProperty = DependencyProperty.Register(nameof(Width), typeof(GridViewLength), typeof(GridViewColumn), new PropertyMetadata(new GridViewLength(1, GridViewLengthUnitType.Auto), OnShownChanged));

        /// <summary>
        /// Creates the column.
        /// </summary>
        public GridViewColumn()
        {
            this.ColumnFilterDescriptor = new ColumnFilterDescriptor(this);
        }

        /// <summary>
        /// The column's header.
        /// </summary>
        public object Header
        {
            get => this.GetValue(HeaderProperty);
            set => this.SetValue(HeaderProperty, value);
        }

        /// <summary>
        /// Whether the column is shown.
        /// </summary>
        public bool IsVisible
        {
            get => (bool)this.GetValue(IsVisibleProperty);
            set => this.SetValue(IsVisibleProperty, value);
        }

        /// <summary>
        /// The column's width.
        /// </summary>
        public GridViewLength Width
        {
            get => (GridViewLength)this.GetValue(WidthProperty);
            set => this.SetValue(WidthProperty, value);
        }

        /// <summary>
        /// The name the grid's columns are looked up by.
        /// </summary>
        public string UniqueName { get; set; }

        /// <summary>
        /// Position of the column among the shown ones.
        /// </summary>
        public int DisplayIndex { get; set; } = -1;

        /// <summary>
        /// The template of the column's cells, shown with the row's item as its data context.
        /// </summary>
        public DataTemplate CellTemplate { get; set; }

        /// <summary>
        /// The property path the column sorts by.
        /// </summary>
        public string SortMemberPath { get; set; }

        /// <summary>
        /// Whether the column can be filtered.
        /// </summary>
        public bool IsFilterable { get; set; } = true;

        /// <summary>
        /// Whether the column can be resized.
        /// </summary>
        public bool IsResizable { get; set; } = true;

        /// <summary>
        /// The width the column is shown with.
        /// </summary>
        public double ActualWidth => this.Shown?.ActualWidth ?? 0;

        /// <summary>
        /// The control that edits the column's filter.
        /// </summary>
        public FilteringControl FilteringControl { get; set; }

        /// <summary>
        /// The column's filter.
        /// </summary>
        public IColumnFilterDescriptor ColumnFilterDescriptor { get; }

        /// <summary>
        /// The grid the column belongs to.
        /// </summary>
        public GridViewDataControl DataControl { get; internal set; }

        internal DataGridColumn Shown { get; set; }

        /// <summary>
        /// Removes the column's filter.
        /// </summary>
        public void ClearFilters()
        {
            ((ColumnFilterDescriptor)this.ColumnFilterDescriptor).Clear();
        }

        /// <summary>
        /// The value the column shows for an item; none for an unbound column.
        /// </summary>
        public virtual object GetValueForItem(object item) => null;

        /// <summary>
        /// The editor of a field filter's value; it binds to the filter's Value.
        /// </summary>
        public virtual FrameworkElement CreateFieldFilterEditor()
        {
            var box = new TextBox();
            box.SetBinding(TextBox.TextProperty, new Binding("Value") { Mode = BindingMode.TwoWay });
            return box;
        }

        private static void OnShownChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GridViewColumn)d).DataControl?.RefreshColumns();
        }
    }
}
