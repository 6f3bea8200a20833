/*
 * Adds label and border colors to the base balloon template. XML serialization skips the Color
 * properties. The string properties LabelColorValue and BorderColorValue take their place,
 * converting to and from text through the helper extensions on every get and set.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using SolnoTix.Charts.Helpers;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.Implementation
{
    public class BaloonTemplate : BaloonBaseTemplate, IBaloonTemplate
    {
        [XmlIgnore]
        public Color LabelColor { get; set; }
        [XmlIgnore]
        public Color BorderColor { get; set; }

        public String LabelColorValue
        {
            get
            {
                return LabelColor.ToSerializableString();
            }
            set
            {
                LabelColor = value.ToColor();
            }
        }

        public String BorderColorValue
        {
            get
            {
                return BorderColor.ToSerializableString();
            }
            set
            {
                BorderColor = value.ToColor();
            }
        }

        public BaloonTemplate()
        {
        }

        public BaloonTemplate(Color lineColor, Color fillColor)
        {
            // The line color sets both the border and the base template's line, so the two start
            // equal but can be changed separately afterwards.
            BorderColor = Line.Color = lineColor;
            LabelColor = fillColor;
        }
    }
}
