using System.Drawing;
using GALVENO.UI.Helpers.Serialization;
using SolnoTix.Charts.Templates.Interfaces.Bars;

namespace SolnoTix.Charts.Templates.Implementation.Bars
{
    /// <summary>
    /// Adds border colours for up and down bars, kept apart from the fill colours in BarTemplate.
    /// </summary>
    public class ExtendedBarTemplate : BarTemplate, IExtendedBarTemplate
    {
        /// <summary>
        /// It is necessary to XMLIgnore attribute because Color class isn't serialized
        /// so we serialize/deserialize string value
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Color UpBorderColor { get; set; }

        /// <summary>
        /// It is necessary to XMLIgnore attribute because Color class isn't serialized
        /// so we serialize/deserialize string value
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Color DownBorderColor { get; set; }


        /// <summary>
        /// The border colours are saved as strings, the same way as the fill colours in the base
        /// class.
        /// </summary>
        public string UpBorderColorValue
        {
            get { return SerializationHelper.ToSerializableString(UpBorderColor); }
            set { UpBorderColor = SerializationHelper.ToColor(value); }
        }

        public string DownBorderColorValue
        {
            get { return SerializationHelper.ToSerializableString(DownBorderColor); }
            set { DownBorderColor = SerializationHelper.ToColor(value); }
        }
    }
}
