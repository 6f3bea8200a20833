using System.Drawing;
using System.Drawing.Drawing2D;

using GALVENO.UI.Helpers.Serialization;
using SolnoTix.Charts.Templates.Interfaces.ChartObjects;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    /// <summary>
    /// Extends AlertHolderTemplate to support chart line properties
    /// </summary>
    public class ChartLineTemplate : AlertHolderTemplate, IChartLineTemplate
    {
        /// <summary>
        /// It is necessary to XMLIgnore attribute because Color class isn't serialized
        /// so we serialize/deserialize string value
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Color Color { get; set; }

        /// <summary>
        /// The dash style is a System.Drawing DashStyle, saved by the name of its enum value.
        /// </summary>
        public DashStyle Style { get; set; }
        public int Width { get; set; }

        /// <summary>
        /// This is the saved form of Color.
        /// </summary>
        public string ColorValue
        {
            get { return SerializationHelper.ToSerializableString(Color); }
            set { Color = SerializationHelper.ToColor(value); }
        }

        /// <summary>
        /// The defaults are a solid black line one pixel wide.
        /// </summary>
        public ChartLineTemplate()
        {
            Color = Color.Black;
            Width = 1;
            Style = DashStyle.Solid;
        }
    }
}
