/*
 * Draws an order attached to a parent order as a chart balloon. Its text comes from the builder's
 * attached-order texts, long or short according to IsExpanded. Its colors come from the balloon's
 * own overrides, with the trade template's AttachedOrder section as fallback. Order and
 * ParentOrder are not serialized, so after loading they are null until assigned, and TriggerPrice
 * and both text methods read Order.
 */
using System.Drawing;
using System.Xml.Serialization;
using SolnoTix.Interfaces;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Implementations.Trading
{
    public class AttachedOrderBalloon : OrderBalloon
    {
        [XmlIgnore]
        public IOrderDetails Order { get; set; }

        [XmlIgnore]
        public IBasicOrderDetails ParentOrder { get; set; }

        public override decimal TriggerPrice 
        { 
            get 
            {
                return Order.TriggerPrice;
            } 
        }

        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitAttachedOrderBalloon(this);
        }

        /// <summary>
        /// The tooltip always shows the long form, whatever IsExpanded says.
        /// </summary>
        public override string GetTooltipText(ITradeTextBuilder tradeTextBuilder)
        {
            return tradeTextBuilder.GetAttachedOrderLongText(Order);
        }

        public override string GetDisplayText(ITradeTextBuilder tradeTextBuilder)
        {
            return IsExpanded ? tradeTextBuilder.GetAttachedOrderLongText(Order)
                              : tradeTextBuilder.GetAttachedOrderShortText(Order);
        }

        /// <summary>
        /// An override in LabelColor wins; otherwise the template color is used. GetBorderColor
        /// follows the same rule.
        /// </summary>
        public override Color GetLabelColor()
        {
            if (LabelColor != null)
            {
                return LabelColor.GetValueOrDefault();
            }

            return TemplateService.GetTradeTemplate().AttachedOrder.LabelColor;
        }

        public override Color GetBorderColor()
        {
            if (BorderColor != null)
            {
                return BorderColor.GetValueOrDefault();
            }

            return TemplateService.GetTradeTemplate().AttachedOrder.BorderColor;
        }

        /// <summary>
        /// This is the same template section that the color fallbacks read.
        /// </summary>
        protected override IBalloonBaseTemplate GetTemplate()
        {
            return TemplateService.GetTradeTemplate().AttachedOrder;
        }
    }
}
