/*
 * Captures a grid column's filter into a serializable snapshot and writes it back later. The
 * descriptor constructor reads the distinct-value list with its comparison operator, each active
 * field filter and the logical operator that joins the two field filters. Apply pushes those
 * values back into a descriptor. GetValue and SetFilter convert between one Telerik operator/value
 * filter and a FieldFilter. The parameterless constructor gives empty, non-null parts for the XML
 * serializer and for new state.
 */
using System.Linq;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace GALVENO.UI.Workspaces
{
    public class ColumnFilter
    {
        public ColumnFilter()
        {
            DistinctFilter = new object[0];
            Filter1 = new FieldFilter();
            Filter2 = new FieldFilter();
        }

        /// <summary>
        /// A field filter that is not active is left null, so the saved state records only the
        /// conditions the user actually set.
        /// </summary>
        public ColumnFilter(IColumnFilterDescriptor filterDescriptor)
        {
            DistinctFilter = filterDescriptor.DistinctFilter.DistinctValues.ToArray();
            DistinctValuesComparisonOperator = filterDescriptor.DistinctFilter.DistinctValuesComparisonOperator;
            if (filterDescriptor.FieldFilter.Filter1.IsActive)
            {
                Filter1 = GetValue(filterDescriptor.FieldFilter.Filter1);
            }

            if (filterDescriptor.FieldFilter.Filter2.IsActive)
            {
                Filter2 = GetValue(filterDescriptor.FieldFilter.Filter2);
            }

            FilterLogicalOperator = filterDescriptor.FieldFilter.LogicalOperator;
        }

        public FieldFilter Filter1 { get; set; }
        public FilterCompositionLogicalOperator FilterLogicalOperator { get; set; }
        public FieldFilter Filter2 { get; set; }

        public object[] DistinctFilter { get; set; }
        public FilterOperator DistinctValuesComparisonOperator { get; set; }

        /// <summary>
        /// Distinct values are added on top of whatever the descriptor already holds. Notifications
        /// are suspended for the whole batch, and the finally block resumes them even if a step
        /// throws, so the grid is not left with notifications off.
        /// </summary>
        public void Apply(IColumnFilterDescriptor filterDescriptor)
        {
            filterDescriptor.SuspendNotifications();
            try
            {
                foreach (var item in DistinctFilter)
                {
                    filterDescriptor.DistinctFilter.AddDistinctValue(item);
                }

                filterDescriptor.DistinctFilter.DistinctValuesComparisonOperator = DistinctValuesComparisonOperator;
                SetFilter(filterDescriptor.FieldFilter.Filter1, Filter1);
                SetFilter(filterDescriptor.FieldFilter.Filter2, Filter2);
                filterDescriptor.FieldFilter.LogicalOperator = FilterLogicalOperator;
            }
            finally
            {
                filterDescriptor.ResumeNotifications();
            }
        }

        /// <summary>
        /// A null state means the filter was inactive when saved, and the descriptor is left
        /// untouched. IsNull, IsNotNull, IsEmpty and IsNotEmpty take no value, so their operator is
        /// still applied when Value is null.
        /// </summary>
        private static void SetFilter(OperatorValueFilterDescriptorBase filter, FieldFilter state)
        {
            if (state == null)
            {
                return;
            }

            if (state.Value != null)
            {
                filter.Value = state.Value;
                filter.IsCaseSensitive = state.IsCaseSensitive;
                filter.Operator = state.Operator;
            }

            if (state.Operator == FilterOperator.IsNull || state.Operator == FilterOperator.IsNotNull ||
                state.Operator == FilterOperator.IsEmpty || state.Operator == FilterOperator.IsNotEmpty)
            {
                filter.Operator = state.Operator;
            }
        }

        /// <summary>
        /// A value whose runtime type is the library's unset-value type is stored as null, so that
        /// placeholder object never goes into the saved state.
        /// </summary>
        private static FieldFilter GetValue(OperatorValueFilterDescriptorBase filter)
        {
            return new FieldFilter
            {
                Value = filter.Value.GetType().Name == "OperatorValueFilterDescriptorBaseUnsetValue" ? null : filter.Value,
                Operator = filter.Operator,
                IsCaseSensitive = filter.IsCaseSensitive
            };
        }
    }
}
