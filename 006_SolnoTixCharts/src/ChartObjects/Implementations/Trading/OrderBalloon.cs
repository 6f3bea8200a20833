/*
 * Abstract base for the order balloons. It holds the expanded or collapsed flag and optional label
 * and border color overrides, which subclasses check before falling back to template colors. The
 * colors are XML-ignored and persisted through the string properties instead.
 */
using GALVENO.UI.Helpers.Serialization;
using SolnoTix.Charts.Templates.Interfaces;
using System.Drawing;
using System.Xml.Serialization;

namespace SolnoTix.Charts.ChartObjects.Implementations.Trading
{
    public abstract class OrderBalloon : TradeBalloonBase
    {
        public bool IsExpanded{ get; set; }

        [XmlIgnore]
        public Color? LabelColor { get; set; }
        [XmlIgnore]
        public Color? BorderColor { get; set; }

        /// <summary>
        /// Serialized form of LabelColor; the setter converts it back on load. BorderColorValue
        /// does the same for BorderColor.
        /// </summary>
        public string LabelColorValue
        {
            get
            {
                return SerializationHelper.ToSerializableString(LabelColor);
            }
            set
            {
                LabelColor = SerializationHelper.ToNullableColor(value);
            }
        }

        public string BorderColorValue
        {
            get
            {
                return SerializationHelper.ToSerializableString(BorderColor);
            }
            set
            {
                BorderColor = SerializationHelper.ToNullableColor(value);
            }
        }

        /// <summary>
        /// True if either color is overridden; otherwise the base class's test decides.
        /// </summary>
        public override bool HasCustomProperties
        {
            get
            {
                if (LabelColor.HasValue)
                {
                    return true;
                }
                if (BorderColor.HasValue)
                {
                    return true;
                }
                return base.HasCustomProperties;
            }
        }
    }
}
