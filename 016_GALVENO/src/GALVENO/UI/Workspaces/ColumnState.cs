/*
 * Holds the saved state of one grid column: visibility, hidden flag, display order, width and
 * filter, built from a live GridViewColumn.
 */
using System.Xml.Serialization;
using Telerik.Windows.Controls;

namespace GALVENO.UI.Workspaces
{
    public class ColumnState
    {
        public ColumnState()
        {
            IsVisible = true;
        }

        /// <summary>
        /// Width is captured only for resizable columns, and Filter only when both the grid and the
        /// column allow filtering. Otherwise both stay null.
        /// </summary>
        public ColumnState(GridViewColumn column)
        {
            IsVisible = column.IsVisible;
            DisplayIndex = column.DisplayIndex;

            if (column.IsResizable)
            {
                Width = new ColumnWidth(column.Width);
            }

            if (column.DataControl.IsFilteringAllowed && column.IsFilterable)
            {
                Filter = new ColumnFilter(column.ColumnFilterDescriptor);
            }
        }

        [XmlAttribute]
        public bool IsVisible { get; set; }

        [XmlAttribute]
        public bool IsHidden { get; set; }

        public int? DisplayIndex { get; set; }

        public ColumnWidth Width { get; set; }

        public ColumnFilter Filter { get; set; }

        /// <summary>
        /// Produces a short debug text such as "3 V" for a visible column at index 3, or "3 H" for
        /// a hidden one.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} {1}", DisplayIndex, IsVisible ? "V" : "H");
        }
    }
}
