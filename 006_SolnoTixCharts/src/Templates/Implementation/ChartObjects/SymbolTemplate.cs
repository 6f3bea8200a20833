/*
 * Symbol marker template with a colour, red by default, and a size, Normal by default. The colour
 * is kept out of XML and round-trips as a string through ColorValue via SerializationHelper.
 */
using System.Drawing;
using System.Xml.Serialization;
using GALVENO.UI.Helpers.Serialization;
using SolnoTix.Algo.Enums;
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class SymbolTemplate : ISymbolTemplate
    {
        [XmlIgnore]
        public Color Color { get; set; }

        public SymbolSize Size { get; set; }

        public SymbolTemplate()
        {
            Color = Color.Red;
            Size = SymbolSize.Normal;
        }

        /// <summary>
        /// Setting this string replaces Color.
        /// </summary>
        public string ColorValue
        {
            get
            {
                return SerializationHelper.ToSerializableString(Color);
            }
            set
            {
                Color = SerializationHelper.ToColor(value);
            }
        }
    }
}
