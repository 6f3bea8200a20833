/*
 * Holds one column's saved filter state, found by its Tag: an array of filter values, two field
 * filters and the logical operator that joins them.
 */
using GALVENO.UI.Workspaces;
using Telerik.Windows.Data;

namespace SolnoTix.Controls.GridView
{
    using FieldFilter = GALVENO.UI.Workspaces.FieldFilter;

    public class FilterInfo
    {
        public string Tag { get; set; }
        public object[] Filters { get; set; }
        public FieldFilter Filters1 { get; set; }
        public FieldFilter Filters2 { get; set; }
        public FilterCompositionLogicalOperator FilterLogicalOperator { get; set; }
    }
}
