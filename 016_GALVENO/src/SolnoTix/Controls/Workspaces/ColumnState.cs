#region using

using System.Xml.Serialization;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

#endregion

namespace SolnoTix.Controls.Workspaces
{
    /// <summary>
    /// Serialized per-column grid layout: visibility, order, width and up to two filters joined by
    /// one operator.
    /// </summary>
    public class ColumnState
    {
        /// <summary>
        /// Defaults give a visible column with empty filters, so a column missing from saved state
        /// shows unfiltered.
        /// </summary>
        public ColumnState()
        {
            IsVisible = true;
            Filters = new object[0];
            Filter1 = new ColumnFilter();
            Filter2 = new ColumnFilter();
        }

        [XmlAttribute]
        public bool IsVisible { get; set; }

        [XmlAttribute]
        public bool IsHidden { get; set; }

        /// <summary>
        /// Null means no saved position.
        /// </summary>
        public int? DisplayIndex { get; set; }

        public ColumnWidth Width { get; set; }

        public object[] Filters { get; set; }

        public ColumnFilter Filter1 { get; set; }

        public FilterCompositionLogicalOperator FilterLogicalOperator { get; set; }

        public ColumnFilter Filter2 { get; set; }

        public override string ToString()
        {
            return string.Format("{0} {1}", DisplayIndex, IsVisible ? "V" : "H");
        }
    }

    public class ColumnFilter
    {
        public object Value { get; set; }

        public bool IsCaseSensitive { get; set; }

        public FilterOperator Operator { get; set; }
    }

    public class ColumnWidth
    {
        [XmlAttribute]
        public GridViewLengthUnitType Type { get; set; }

        [XmlAttribute]
        public double Value { get; set; }

        [XmlAttribute]
        public double DesiredValue { get; set; }

        [XmlAttribute]
        public double DisplayValue { get; set; }
    }
}
