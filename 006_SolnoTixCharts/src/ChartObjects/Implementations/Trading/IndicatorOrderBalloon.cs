/*
 * Draws an order raised by an indicator as a chart balloon under its IndicatorObject. OrderId and
 * the color strings are serialized; Order is not, so a loaded balloon holds only the Guid and its
 * TriggerPrice reads zero until Order is set. Colors fall back from the per-balloon overrides to
 * the trade template's IndicatorOrder section.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using GALVENO.UI.Helpers.Serialization;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Implementations.Trading
{
    /// <summary>
    /// Derives from PriceLevelBalloonObject directly rather than TradeBalloonBase, so its OrderId
    /// is a Guid instead of the int carried by the other order balloons.
    /// </summary>
    public class IndicatorOrderBalloon : PriceLevelBalloonObject
    {
        public Guid OrderId { get; set; }
        [XmlIgnore]
        public IIndicatorOrder Order { get; set; }
        [XmlIgnore]
        public Color? LabelColor { get; set; }
        [XmlIgnore]
        public Color? BorderColor { get; set; }

        /// <summary>
        /// String form written to XML for the ignored LabelColor; the setter rebuilds the nullable
        /// color on load. BorderColorValue works the same way.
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
        /// Any color override counts as custom before the base class's own test is asked.
        /// </summary>
        public override bool HasCustomProperties
        {
            get
            {
                if (BorderColor.HasValue)
                {
                    return true;
                }
                if (LabelColor.HasValue)
                {
                    return true;
                }
                return base.HasCustomProperties;
            }
        }

        /// <summary>
        /// Returns zero when no Order is attached, as after deserialization.
        /// </summary>
        public override decimal TriggerPrice
        {
            get 
            {
                if (Order != null)
                {
                    return Order.TriggerValue;
                }
                return decimal.Zero;
            }
        }

        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitIndicatorOrderBalloon(this);
        }

        public override string GetDisplayText(ITradeTextBuilder tradeTextBuilder)
        {
            return tradeTextBuilder.GetIndicatorOrderText(Order).ToString();
        }

        /// <summary>
        /// Parameterless constructor that XmlSerializer needs to create instances when loading.
        /// </summary>
        public IndicatorOrderBalloon()
        {
        }

        /// <summary>
        /// order must not be null, because its Id is read at once. Copying the Id into OrderId lets
        /// the link survive serialization, since Order itself is not written. Y starts as NaN
        /// rather than a coordinate.
        /// </summary>
        public IndicatorOrderBalloon(IIndicatorOrder order, IndicatorObject parent)
        {
            Order = order;
            OrderId = order.Id;
            Parent = parent;
            Y = double.NaN;
        }

        public override Color GetBorderColor()
        {
            if (BorderColor != null)
            {
                return BorderColor.GetValueOrDefault();
            }

            return TemplateService.GetTradeTemplate().IndicatorOrder.BorderColor;
        }

        protected override IBalloonBaseTemplate GetTemplate()
        {
            return TemplateService.GetTradeTemplate().IndicatorOrder;
        }

        public override Color GetLabelColor()
        {
            if (LabelColor != null)
            {
                return LabelColor.GetValueOrDefault();
            }

            return TemplateService.GetTradeTemplate().IndicatorOrder.LabelColor;
        }
    }
}
