/*
 * Defines the line style used across templates (colour, dash style, width) and two extensions of
 * it. One carries a decimal value and an optional index; the other carries a name and a LineStyle.
 * The colour reaches XML only as the ColorValue string, since Color is XmlIgnore'd.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using GALVENO.UI.Helpers.Serialization;
using SolnoTix.Algo.Enums;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.Implementation
{
    public class LineTemplate : ILineTemplate
    {
        [XmlIgnore]
        public Color Color { get; set; }

        


        public DashStyle Style { get; set; }
        public int Width { get; set; }


        public string ColorValue
        {
            get { return Color.ToSerializableString(); }
            set { Color = value.ToColor(); }
        }

        /// <summary>
        /// The defaults are a solid black line of width 1; derived classes inherit them through
        /// their constructors.
        /// </summary>
        public LineTemplate()
        {
            Width = 1;
            Style = DashStyle.Solid;
            Color = Color.Black;
        }



    }


    public class ValuedLineTemplate : LineTemplate
    {
        public decimal Value { get; set; }
        /// <summary>
        /// Stays null when the object is built through the parameterless constructor.
        /// </summary>
        public int? Index { get; set; }

        public ValuedLineTemplate(int? index)
        {
            Index = index;
        }

        public ValuedLineTemplate()
        {

        }
    }

    public class NamedLineTemplate : LineTemplate
    {
        public string Name { get; set; }
        /// <summary>
        /// Held alongside the inherited DashStyle Style; the two are separate properties.
        /// </summary>
        public LineStyle LineStyle { get; set; }

        public NamedLineTemplate()
        {

        }
    }


}
