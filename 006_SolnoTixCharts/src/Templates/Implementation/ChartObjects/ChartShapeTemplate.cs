/*
 * Fill and border settings for chart shapes, shaped for XML serialization. The two System.Drawing
 * colours are excluded from XML. Each is instead written and read as a string through a paired
 * property that converts with SerializationHelper.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using SolnoTix.Charts.Templates.ChartObjects;
using GALVENO.UI.Helpers.Serialization;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class ChartShapeTemplate : IChartShapeTemplate
    {
        /// <summary>
        /// Has no initial value here, so it stays at the default Color unless a subclass or caller
        /// sets it.
        /// </summary>
        [XmlIgnore]
        public Color BrushColor { get; set; }

        [XmlIgnore]
        public Color BorderColor { get; set; }

        public int BorderWidth { get; set; }

        public DashStyle BorderStyle { get; set; }

        /// <summary>
        /// Default border: one unit wide, solid.
        /// </summary>
        public ChartShapeTemplate()
        {
            BorderWidth = 1;
            BorderStyle = DashStyle.Solid;
        }

        /// <summary>
        /// Serialized form of BrushColor; the XML name is FillColorValue, not BrushColor. Setting
        /// it replaces BrushColor.
        /// </summary>
        public string FillColorValue
        {
            get
            {
                return SerializationHelper.ToSerializableString(BrushColor);
            }
            set
            {
                BrushColor = SerializationHelper.ToColor(value);
            }
        }

        /// <summary>
        /// Serialized form of BorderColor; setting it replaces BorderColor.
        /// </summary>
        public string BorderColorValue
        {
            get
            {
                return SerializationHelper.ToSerializableString(BorderColor);
            }
            set
            {
                BorderColor = SerializationHelper.ToColor(value);
            }
        }
    }
}
