using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using GALVENO.UI.Helpers.Serialization;
namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    ///     Abstract base class for line object
    /// </summary>
    public abstract class ChartLine : ChartObjectBase
    {
        /// <summary>
        ///     Chart line color
        /// </summary>
        [XmlIgnore]
        public Color? Color { get; set; }
        /// <summary>
        ///     Line style
        /// </summary>
        public DashStyle? Style { get; set; }
        /// <summary>
        ///     Line width
        /// </summary>
        public int? Width { get; set; }

        /// <summary>
        ///     Color value (for serialization)
        /// </summary>
        public string ColorValue
        {
            get
            {
                return SerializationHelper.ToSerializableString(Color);
            }

            set
            {
                Color = SerializationHelper.ToNullableColor(value);
            }
        }
        /// <summary>
        ///     Has custom properties
        /// </summary>
        public override bool HasCustomProperties
        {
            get
            {
                // A set line color, width or style marks the line as customized, added to the
                // alert check in the base class.
                return base.HasCustomProperties || Color.HasValue || Width.HasValue || Style.HasValue;
            }
        }
        /// <summary>
        ///     Chart line constructor
        /// </summary>
        protected ChartLine()
        {
        }
    }
}
