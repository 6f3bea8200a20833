// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the column filter.
namespace Telerik.Windows.Controls.GridView
{
    using System.Linq;
    using Telerik.Windows.Data;

    /// <summary>
    /// The filter of a column.
    /// </summary>
    public class ColumnFilterDescriptor : IColumnFilterDescriptor
    {
        private int suspended;

        /// <summary>
        /// Creates the filter of a column.
        /// </summary>
        public ColumnFilterDescriptor(GridViewColumn column)
        {
            this.Column = column;
        }

        /// <summary>
        /// The column filtered.
        /// </summary>
        public GridViewColumn Column { get; }

        /// <summary>
        /// The listed values.
        /// </summary>
        public DistinctValuesFilterDescriptor DistinctFilter { get; } = new DistinctValuesFilterDescriptor();

        /// <summary>
        /// The field filters.
        /// </summary>
        public FieldFilterDescriptor FieldFilter { get; } = new FieldFilterDescriptor();

        /// <summary>
        /// Whether the filter lets anything out.
        /// </summary>
        public bool IsActive => this.DistinctFilter.IsActive || this.FieldFilter.Filter1.IsActive || this.FieldFilter.Filter2.IsActive;

        /// <summary>
        /// Holds back refiltering until ResumeNotifications.
        /// </summary>
        public void SuspendNotifications() => this.suspended++;

        /// <summary>
        /// Refilters the grid.
        /// </summary>
        public void ResumeNotifications()
        {
            if (this.suspended > 0 && --this.suspended == 0)
            {
                this.Column.DataControl?.Refilter();
            }
        }

        /// <summary>
        /// Whether an item passes the filter.
        /// </summary>
        public bool Matches(object item)
        {
            var value = this.Column.GetValueForItem(item);
            if (this.DistinctFilter.IsActive && !this.DistinctFilter.DistinctValues.Any(v => Equals(v, value) == (this.DistinctFilter.DistinctValuesComparisonOperator == FilterOperator.IsEqualTo)))
            {
                return false;
            }

            var first = this.FieldFilter.Filter1;
            var second = this.FieldFilter.Filter2;
            if (!first.IsActive || !second.IsActive)
            {
                return (!first.IsActive || first.Matches(value)) && (!second.IsActive || second.Matches(value));
            }

            return this.FieldFilter.LogicalOperator == FilterCompositionLogicalOperator.And
                ? first.Matches(value) && second.Matches(value)
                : first.Matches(value) || second.Matches(value);
        }

        /// <summary>
        /// Removes every condition and refilters.
        /// </summary>
        public void Clear()
        {
            this.DistinctFilter.Clear();
            this.FieldFilter.Filter1.Value = OperatorValueFilterDescriptorBase.UnsetValue;
            this.FieldFilter.Filter2.Value = OperatorValueFilterDescriptorBase.UnsetValue;
            this.FieldFilter.Filter1.Operator = FilterOperator.IsEqualTo;
            this.FieldFilter.Filter2.Operator = FilterOperator.IsEqualTo;
            this.Column.DataControl?.Refilter();
        }
    }
}
