/*
 * Adds a label fill colour and a border colour to the balloon base; both are carried in XML
 * through string twins because the Color properties are XmlIgnore'd.
 */
using System.Drawing;
using System.Xml.Serialization;
using GALVENO.UI.Helpers.Serialization;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.Implementation
{
    public class BalloonTemplate : BalloonBaseTemplate, IBalloonTemplate
    {

        [XmlIgnore]
        public Color LabelColor { get; set; }

        [XmlIgnore]
        public Color BorderColor { get; set; }

        /// <summary>
        /// XmlSerializer writes and reads this string in place of LabelColor: the getter converts
        /// with ToSerializableString and the setter parses back with ToColor.
        /// </summary>
        public string LabelColorValue
        {
            get { return LabelColor.ToSerializableString(); }
            set { LabelColor = value.ToColor(); }
        }


        public string BorderColorValue
        {
            get { return BorderColor.ToSerializableString(); }
            set { BorderColor = value.ToColor(); }
        }

        public BalloonTemplate()
        {

        }

        public BalloonTemplate(Color lineColor ,Color fillColor)
        {
            // Line already exists here because the base constructor runs first. The chained
            // assignment gives the border and the line the same colour, e.g. Red for both, while
            // fillColor only sets LabelColor.
            BorderColor=Line.Color = lineColor;
            LabelColor = fillColor;
        }
    }
}
