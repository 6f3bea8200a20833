/*
 * Plain serializable font description: style flags, family, size, and a colour carried in XML as
 * the ColorValue string because Color is XmlIgnore'd. All three constructors end in the Color
 * overload, so every instance starts as size 8 Arial. The parameterless one uses black, and the
 * string one parses its colour with ToColor first.
 */
using System.Drawing;
using System.Xml.Serialization;
using GALVENO.UI.Helpers.Serialization;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.Implementation
{
    public class FontTemplate : IFontTemplate
    {
        public bool IsBold { get; set; }
        public bool IsUnderlined { get; set; }
        public bool IsItalic { get; set; }
        public bool IsStrikedOut { get; set; }
        public string Family { get; set; }
        [XmlIgnore]
        public Color Color { get; set; }
        public int Size { get; set; }

        public string ColorValue
        {
            get { return Color.ToSerializableString(); }
            set { Color = value.ToColor(); }
        }

        public FontTemplate():this(Color.Black)
        {
            
        }

        public FontTemplate(Color color)
        {
            Color = color;
            Size = 8;
            Family = "Arial";
        }

        public FontTemplate(string colorString)
            : this(colorString.ToColor())
        {
        }
    }
}
