/*
 * A plain data holder for one Telerik grid filter condition: an operator and value, case
 * sensitivity, a joining logical operator, a field filter and a string tag.
 */
using System.Windows.Controls;
using Telerik.Windows.Data;

namespace SolnoTix.Controls
{
    public class OperatorValueFilter
    {
        public string Tag { get; set; }
        public FieldFilter FieldFilter { get; set; }
        public object Value { get; set; }
        public bool IsCaseSensitive { get; set; }
        public FilterOperator Operator { get; set; }
        public FilterCompositionLogicalOperator LogicalOperator { get; set; }
    }
}
