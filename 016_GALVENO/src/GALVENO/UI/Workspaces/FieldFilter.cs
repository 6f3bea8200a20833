/*
 * Stores one operator/value condition of a column filter, with its case-sensitivity flag, for
 * serialization.
 */
using System.Xml.Serialization;
using Telerik.Windows.Data;

namespace GALVENO.UI.Workspaces
{
    public class FieldFilter
    {
        public object Value { get; set; }

        [XmlAttribute]
        public bool IsCaseSensitive { get; set; }

        [XmlAttribute]
        public FilterOperator Operator { get; set; }
    }
}
