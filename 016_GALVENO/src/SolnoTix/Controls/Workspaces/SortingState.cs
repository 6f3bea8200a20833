/*
 * A grid column's sort, serialized as XML attributes: the column tag, the bound member, and the
 * direction.
 */
#region using

using System.ComponentModel;
using System.Xml.Serialization;

#endregion

namespace SolnoTix.Controls.Workspaces
{
    public class SortingState
    {
        [XmlAttribute]
        public string ColumnTag { get; set; }
        [XmlAttribute]
        public ListSortDirection Direction { get; set; }
        [XmlAttribute]
        public string Member { get; set; }
    }
}
