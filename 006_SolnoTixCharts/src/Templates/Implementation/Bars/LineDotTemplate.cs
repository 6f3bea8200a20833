using System.Drawing;
using GALVENO.UI.Helpers.Serialization;
using SolnoTix.Charts.Templates.Interfaces.Bars;

namespace SolnoTix.Charts.Templates.Implementation.Bars
{
    /// <summary>
    /// Line-dot style, with a separate dot colour added to the up and down colours of the base
    /// template.
    /// </summary>
    public class LineDotTemplate : BarTemplate, ILineDotTemplate
    {
        /// <summary>
        /// It is necessary to XMLIgnore attribute because Color class isn't serialized
        /// so we serialize/deserialize string value
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Color DotColor { get; set; }

        /// <summary>
        /// This is the saved form of DotColor, and nothing in this class sets a default for it.
        /// </summary>
        public string DotColorValue
        {
            get { return SerializationHelper.ToSerializableString(DotColor); }
            set { DotColor = SerializationHelper.ToColor(value); }
        }
    }
}
