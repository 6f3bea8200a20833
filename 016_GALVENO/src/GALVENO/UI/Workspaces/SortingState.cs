/*
 * Records one sort descriptor of a grid as serializable data. A column-bound sort is identified by
 * the column's string Tag, and any other SortDescriptor by its member name.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace GALVENO.UI.Workspaces
{
    public class SortingState
    {
        [XmlAttribute]
        public string ColumnTag { get; set; }

        [XmlAttribute]
        public ListSortDirection Direction { get; set; }

        [XmlAttribute]
        public string Member { get; set; }

        /// <summary>
        /// The column-bound case is tested first. It yields null when the descriptor has no column,
        /// and ColumnTag is null if the Tag is not a string. Any descriptor of neither type also
        /// yields null.
        /// </summary>
        public static SortingState Create(ISortDescriptor descriptor)
        {
            var columnDescriptor = descriptor as ColumnSortDescriptor;
            if (columnDescriptor != null)
            {
                return columnDescriptor.Column != null
                    ? new SortingState
                    {
                        Direction = columnDescriptor.SortDirection,
                        ColumnTag = columnDescriptor.Column.Tag as string
                    }
                    : null;
            }

            var descriptorEx = descriptor as SortDescriptor;
            return descriptorEx != null
                ? new SortingState
                {
                    Direction = descriptorEx.SortDirection,
                    Member = descriptorEx.Member
                }
                : null;
        }
    }
}
