using System.Drawing;
using GALVENO.UI.Helpers.Serialization;
using SolnoTix.Charts.Templates.Interfaces.Bars;

namespace SolnoTix.Charts.Templates.Implementation.Bars
{
    /// <summary>
    /// Base bar template with up and down colours and a line width; subclasses add settings on top
    /// of these.
    /// </summary>
    public class BarTemplate : IBarTemplate
    {
        /// <summary>
        /// It is necessary to XMLIgnore attribute because Color class isn't serialized
        /// so we serialize/deserialize string value
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Color UpColor { get; set; }

        /// <summary>
        /// It is necessary to XMLIgnore attribute because Color class isn't serialized
        /// so we serialize/deserialize string value
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Color DownColor { get; set; }

        public int LineWidth { get; set; }

        /// <summary>
        /// XmlSerializer writes and reads this string because the Color property is ignored.
        /// </summary>
        public string UpColorValue
        {
            get { return SerializationHelper.ToSerializableString(UpColor); }
            set { UpColor = SerializationHelper.ToColor(value); }
        }

        public string DownColorValue
        {
            get { return SerializationHelper.ToSerializableString(DownColor); }
            set { DownColor = SerializationHelper.ToColor(value); }
        }

        /// <summary>
        /// Only LineWidth has a default here, so colours stay at default(Color) unless they are
        /// set.
        /// </summary>
        public BarTemplate()
        {
            LineWidth = 1;
        }
    }
}
