// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the grid row.
namespace Telerik.Windows.Controls.GridView
{
    using System.Windows;

    /// <summary>
    /// A data row of a grid.
    /// </summary>
    public class GridViewRow : GridViewRowItem
    {
        /// <summary>
        /// Whether the row's details are shown.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(nameof(IsExpanded), typeof(bool), typeof(GridViewRow));

        /// <summary>
        /// Whether the row can show details.
        /// </summary>
        public static readonly DependencyProperty IsExpandableProperty = DependencyProperty.Register(nameof(IsExpandable), typeof(bool), typeof(GridViewRow));

        /// <summary>
        /// Whether the row's details are shown.
        /// </summary>
        public bool IsExpanded
        {
            get => (bool)this.GetValue(IsExpandedProperty);
            set => this.SetValue(IsExpandedProperty, value);
        }

        /// <summary>
        /// Whether the row can show details.
        /// </summary>
        public bool IsExpandable
        {
            get => (bool)this.GetValue(IsExpandableProperty);
            set => this.SetValue(IsExpandableProperty, value);
        }

        /// <summary>
        /// The grid of the row.
        /// </summary>
        public GridViewDataControl GridViewDataControl { get; internal set; }
    }
}
