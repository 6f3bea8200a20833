using SolnoTix.Charts.Templates.Interfaces;
using System.Drawing;

using GALVENO.UI.Helpers.Serialization;

namespace SolnoTix.Charts.Templates.Implementation
{
    /// <summary>
    /// Chart surface colours, with separate transparency settings for the label shadow and the
    /// spread band.
    /// </summary>
    public class SurfaceTemplate : ISurfaceTemplate
    {
        /// <summary>
        /// It is necessary to XMLIgnore attribute because Color class isn't serialized
        /// so we serialize/deserialize string value
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Color DomainsBackgroundColor { get; set; }

        /// <summary>
        /// It is necessary to XMLIgnore attribute because Color class isn't serialized
        /// so we serialize/deserialize string value
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Color BackgroundColor { get; set; }

        /// <summary>
        /// It is necessary to XMLIgnore attribute because Color class isn't serialized
        /// so we serialize/deserialize string value
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Color SplitterColor { get; set; }

        /// <summary>
        /// The label shadow transparency is an int set to 50 by default; the code does not limit
        /// its range.
        /// </summary>
        public int LabelShadowTransparency { get; set; }

        /// <summary>
        /// It is necessary to XMLIgnore attribute because Color class isn't serialized
        /// so we serialize/deserialize string value
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Color SpreadColor { get; set; }
        /// <summary>
        /// The spread transparency is a byte, so it can only hold 0 to 255, and it is 100 by
        /// default.
        /// </summary>
        public byte SpreadTransparency { get; set; }

        public LabelAlignment LabelAlignment { get; set; }


        public string DomainsBackgroundColorValue
        {
            get { return SerializationHelper.ToSerializableString(DomainsBackgroundColor); }
            set { DomainsBackgroundColor = SerializationHelper.ToColor(value); }
        }

        public string BackgroundColorValue
        {
            get { return SerializationHelper.ToSerializableString(BackgroundColor); }
            set { BackgroundColor = SerializationHelper.ToColor(value); }
        }

        public string SplitterColorValue
        {
            get { return SerializationHelper.ToSerializableString(SplitterColor); }
            set { SplitterColor = SerializationHelper.ToColor(value); }
        }

        public string SpreadColorValue
        {
            get { return SerializationHelper.ToSerializableString(SpreadColor); }
            set { SpreadColor = SerializationHelper.ToColor(value); }
        }

        /// <summary>
        /// LabelAlignment is not set here, so it starts at the default value of its enum.
        /// </summary>
        public SurfaceTemplate()
        {
            DomainsBackgroundColor = Color.White;
            BackgroundColor = Color.WhiteSmoke;
            SplitterColor = Color.DimGray;
            LabelShadowTransparency = 50;
            SpreadColor = Color.Orange;
            SpreadTransparency = 100;
        }
    }
}
