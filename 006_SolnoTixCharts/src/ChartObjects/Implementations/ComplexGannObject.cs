using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using GALVENO.UI.Helpers.Serialization;
using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
using SolnoTix.Charts.Interfaces;
using System.Drawing;
namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    ///     Base class for Gann complex objects
    /// </summary>
    public abstract class ComplexGannObject : GannObjectBase
    {
        /// <summary>
        ///     Chart line color
        /// </summary>
        [XmlIgnore]
        public Color? MinorLineColor { get; set; }
        /// <summary>
        ///     Line width
        /// </summary>
        public int? MinorLineWidth { get; set; }
        /// <summary>
        ///     Line style
        /// </summary>
        public DashStyle? MinorLineStyle { get; set; }
        /// <summary>
        ///     Color value (for serialization)
        /// </summary>
        public string MinorLineColorValue
        {
            get
            {
                // Stored as a string because the Color itself is not serialized to XML.
                return SerializationHelper.ToSerializableString(MinorLineColor);
            }

            set
            {
                MinorLineColor = SerializationHelper.ToNullableColor(value);
            }
        }
        /// <summary>
        ///     Flag indicating existence of custom properties in chart object
        /// </summary>
        public override bool HasCustomProperties
        {
            get
            {
                // Base properties are checked first, so any customization there counts before the
                // minor line settings are looked at.
                if (base.HasCustomProperties)
                {
                    return true;
                }

                if (MinorLineColor.HasValue) return true;
                if (MinorLineWidth.HasValue) return true;
                if (MinorLineStyle.HasValue) return true;
                return false;
            }
        }
        /// <summary>
        ///     Get minor lines
        /// </summary>
        public abstract IEnumerable<Line> GetMinorLines(IXTransformationService xTransformationService, IPeriodService periodService,
            IYTransformationService yTransformationService, ISizeService sizeService, int priceDecimalPlaces);
    }
}
