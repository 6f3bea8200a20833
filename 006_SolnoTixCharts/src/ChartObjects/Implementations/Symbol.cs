using System;
using System.Drawing;
using System.Xml.Serialization;
using GALVENO.UI.Helpers.Serialization;
using SolnoTix.Algo.Enums;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    /// Symbol.
    /// </summary>
    public class Symbol : ChartObjectBase
    {
        /// <summary>
        /// Gets or sets the color. Just UI, xml serialization not needed.
        /// </summary>
        /// <value>
        /// The color.
        /// </value>
        [XmlIgnore]
        public Color? Color
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the date.
        /// </summary>
        /// <value>
        /// The date.
        /// </value>
        public DateTime Date { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public decimal Value { get; set; }

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        /// <value>
        /// The size.
        /// </value>
        public SymbolSize? Size { get; set; }

        /// <summary>
        /// Gets or sets the color value.
        /// </summary>
        /// <value>
        /// The color value.
        /// </value>
        public string ColorValue
        {
            // String form used for XML, since Color itself is not serialized.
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
        /// Initializes a new instance of the <see cref="Symbol"/> class.
        /// </summary>
        public Symbol()
        {
            Text = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Symbol"/> class.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="point">The point.</param>
        public Symbol(string text, ChartPoint point)
        {
            // Date and value are copied, so later changes to the point do not move the symbol.
            Date = point.Date;
            Value = point.Value;
            Text = text;
        }

        /// <summary>
        /// Gets a value indicating whether [has custom properties].
        /// </summary>
        /// <value>
        /// <c>true</c> if [has custom properties]; otherwise, <c>false</c>.
        /// </value>
        public override bool HasCustomProperties => Color.HasValue || Size.HasValue;

        /// <summary>
        /// Accepts the specified visitor.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitSymbol(this);
        }
    }
}
