using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;
using GALVENO.UI.Helpers.Serialization;
namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    ///     Abstract base classs for chart shapes
    /// </summary>
    public abstract class ChartShapeBase : ChartObjectBase
    {
        /// <summary>
        ///     Chart shape constructor
        /// </summary>
        protected ChartShapeBase(params ChartPoint[] chartPoints)
        {
            // The point and part arrays are built to the same length, so index i of
            // ChartPointParts is the drag handle for ChartPoints[i].
            ChartPoints = new ChartPoint[chartPoints.Length];
            ChartPointParts = new ChartObjectPart[chartPoints.Length];

            for (var i = 0; i < chartPoints.Length; ++i)
            {
                // Only the array is new; its elements are the ChartPoint objects the caller
                // passed, so moving one here moves it for the caller too.
                ChartPoints[i] = chartPoints[i];
                ChartPointParts[i] = new ChartObjectPart(this);
            }
            // One rotate handle per shape, whatever the number of anchor points.
            RotatingPointPart = new ChartObjectPart(this, false, SolnoTix.Charts.Enums.CursorType.Rotate);
        }

        /// <summary>
        ///     Part for chart position
        /// </summary>
        [XmlIgnore]
        public IChartObjectPart[] ChartPointParts { get; private set; }
        /// <summary>
        ///     Part for rotating
        /// </summary>
        [XmlIgnore]
        public IChartObjectPart RotatingPointPart { get; private set; }

        /// <summary>
        ///     Chart points
        /// </summary>
        [XmlIgnore]
        public ChartPoint[] ChartPoints { get; private set; }
        /// <summary>
        ///     Screen shape
        /// </summary>
        [XmlIgnore]
        public ScreenShape ScreenShape { get; set; }
        /// <summary>
        ///     Filling color
        /// </summary>
        [XmlIgnore]
        public Color? BrushColor { get; set; }
        /// <summary>
        ///     Border color
        /// </summary>
        [XmlIgnore]
        public Color? BorderColor { get; set; }
        /// <summary>
        ///     Border width
        /// </summary>
        public int? BorderWidth { get; set; }
        /// <summary>
        ///     Border style
        /// </summary>
        public DashStyle? BorderStyle { get; set; }
        /// <summary>
        ///     Label font
        /// </summary>
        public Templates.Implementation.FontTemplate LabelFont { get; set; }
        /// <summary>
        ///     Label visibility
        /// </summary>
        public bool? LabelVisiblity { get; set; }
        /// <summary>
        ///     Filling color value (for serialization)
        /// </summary>
        public string FillColorValue
        {
            get
            {
                // Colors are XML-ignored and travel as strings through these value properties; a
                // null color stays null through the round trip.
                return SerializationHelper.ToSerializableString(BrushColor);
            }

            set
            {
                BrushColor = SerializationHelper.ToNullableColor(value);
            }
        }
        /// <summary>
        ///     Border color value (for serialization)
        /// </summary>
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
        ///     Flag indicating existence of custom properties in chart object
        /// </summary>
        public override bool HasCustomProperties
        {
            get
            {
                // Any explicitly set style value makes the shape count as customized; all nulls
                // mean the template defaults apply.
                if (BrushColor.HasValue) return true;
                if (BorderColor.HasValue) return true;
                if (BorderWidth.HasValue) return true;
                if (BorderStyle.HasValue) return true;
                if (LabelFont != null) return true;
                if (LabelVisiblity.HasValue) return true;
                return false;
            }
        }
    }
}
