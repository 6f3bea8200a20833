/*
 * Draws a stop or limit order as a chart balloon. Every color and template lookup picks the trade
 * template's StopOrder or LimitOrder section from the order's IsStopOrder flag. When the order is
 * part of an OCO pair, OcoOrderBalloon links the partner balloon and IsBottomOcoOrder decides
 * which of the two is the lower one. Visitors reach it through VisitStopLimitOrderBalloon.
 */
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Interfaces;
using System.Drawing;
using System.Xml.Serialization;

namespace SolnoTix.Charts.ChartObjects.Implementations.Trading
{
    public class ConditionalOrderBalloon : OrderBalloon
    {
        [XmlIgnore]
        public IOrderDetails Order{ get; set; }

        [XmlIgnore]
        public ConditionalOrderBalloon OcoOrderBalloon{ get; set; }

        [XmlIgnore]
        public override decimal TriggerPrice 
        { 
            get
            {
                return Order.TriggerPrice;
            }
        }

        /// <summary>
        /// False unless a partner is linked and the order is OCO. The lower trigger price is the
        /// bottom one, so 99 against 101 gives true for the 99 balloon. On equal prices the larger
        /// OrderId is the bottom one: with ids 7 and 9 at 100.5, only the balloon with id 9 returns
        /// true.
        /// </summary>
        [XmlIgnore]
        public bool IsBottomOcoOrder 
        {
            get
            {
                if (OcoOrderBalloon == null || !Order.IsOcoOrder)
                {
                    return false;
                }

                if (TriggerPrice == OcoOrderBalloon.TriggerPrice)
                {
                    return Order.OrderId > OcoOrderBalloon.Order.OrderId;
                }
                return TriggerPrice < OcoOrderBalloon.TriggerPrice;
            }
        }

        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitStopLimitOrderBalloon(this);
        }

        public override string GetDisplayText(ITradeTextBuilder tradeTextBuilder)
        {   
            if (!IsExpanded)
            {
                return tradeTextBuilder.GetStopLimitShortText(Order);
            }
            
            return tradeTextBuilder.GetStopLimitLongText(Order);
        }

        /// <summary>
        /// The tooltip always shows the long form, whatever IsExpanded says.
        /// </summary>
        public override string GetTooltipText(ITradeTextBuilder tradeTextBuilder)
        {
            return tradeTextBuilder.GetStopLimitLongText(Order);
        }

        public override Color GetLabelColor()
        {
            if (LabelColor != null)
            {
                return LabelColor.GetValueOrDefault();
            }

            return GetEffectiveTemplate().LabelColor;
        }

        public override Color GetBorderColor()
        {
            if (BorderColor != null)
            {
                return BorderColor.GetValueOrDefault();
            }

            return GetEffectiveTemplate().BorderColor;
        }

        protected override IBalloonBaseTemplate GetTemplate()
        {
            return GetEffectiveTemplate();
        }

        /// <summary>
        /// Single point of template choice. The color fallbacks and GetTemplate all go through it,
        /// so they always agree on stop versus limit.
        /// </summary>
        private IBalloonTemplate GetEffectiveTemplate()
        {
            var template = TemplateService.GetTradeTemplate();
            return Order.IsStopOrder ? template.StopOrder : template.LimitOrder;
        }
    }
}
