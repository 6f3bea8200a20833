/*
 * One column filter condition: the compared Value, a Telerik FilterOperator, and a
 * case-sensitivity flag.
 */
#region using

using System.Xml.Serialization;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

#endregion

namespace SolnoTix.Controls.Workspaces
{
    public class ColumnFilter
    {
        public object Value { get; set; }

        public bool IsCaseSensitive { get; set; }

        public FilterOperator Operator { get; set; }
    }
}
