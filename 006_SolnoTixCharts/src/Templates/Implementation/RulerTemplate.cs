using System.Drawing;
using GALVENO.UI.Helpers.Serialization;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.Implementation
{
    /// <summary>
    /// Colours and the font for the chart rulers; the colours are saved through the string
    /// properties below.
    /// </summary>
    public class RulerTemplate : IRulerTemplate
    {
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
        public Color LineColor { get; set; }

        public FontTemplate Font { get; set; }

        /// <summary>
        /// The width of the vertical ruler, 60 by default; the spelling of the name is part of the
        /// saved setting, so renaming it would stop earlier saved values from loading.
        /// </summary>
        public int VeriticalRulerWidth { get; set; }

        public string BackgroundColorValue
        {
            get { return SerializationHelper.ToSerializableString(BackgroundColor); }
            set { BackgroundColor = SerializationHelper.ToColor(value); }
        }

        public string LineColorValue
        {
            get { return SerializationHelper.ToSerializableString(LineColor); }
            set { LineColor = SerializationHelper.ToColor(value); }
        }

        IFontTemplate IRulerTemplate.Font
        {
            get { return Font; }
        }

        public RulerTemplate()
        {
            Font = new FontTemplate { Color = Color.Black, Size = 8, Family = "Arial" };
            BackgroundColor = Color.White;
            LineColor = Color.Black;
            VeriticalRulerWidth = 60;
        }
    }
}
