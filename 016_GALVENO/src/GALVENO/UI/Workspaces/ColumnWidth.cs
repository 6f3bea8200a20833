/*
 * Copies the four numbers and the unit type of a GridViewLength into XML attributes, so a column
 * width can be saved as plain values.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Telerik.Windows.Controls;

namespace GALVENO.UI.Workspaces
{
    public class ColumnWidth
    {
        /// <summary>
        /// Needed by the XML serializer. Every property keeps its default until it is set.
        /// </summary>
        public ColumnWidth()
        {
        }

        public ColumnWidth(GridViewLength width)
        {
            DesiredValue = width.DesiredValue;
            Type = width.UnitType;
            DisplayValue = width.DisplayValue;
            Value = width.Value;
        }

        [XmlAttribute]
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods", Justification = "A part of serializable state")]
        public GridViewLengthUnitType Type { get; set; }

        [XmlAttribute]
        public double Value { get; set; }

        [XmlAttribute]
        public double DesiredValue { get; set; }

        [XmlAttribute]
        public double DisplayValue { get; set; }
    }
}
