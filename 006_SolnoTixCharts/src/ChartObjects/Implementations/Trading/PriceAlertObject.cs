/*
 * Draws a price alert as a chart balloon at Price, which is also its TriggerPrice. AlertId and the
 * two color strings are serialized; Price and IsBuy are not, so a loaded object reads price zero
 * and IsBuy false until they are set again. The display text combines side and price. Colors come
 * from the overrides or the trade template's PriceAlert section.
 */
using System.Drawing;
using System.Xml.Serialization;
using GALVENO.UI.Helpers.Serialization;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Implementations.Trading
{
    public class PriceAlertObject : PriceLevelBalloonObject
    {
        /// <summary>
        /// The only alert identity that is written to XML.
        /// </summary>
        public int AlertId { get; set; }
        [XmlIgnore]
        public decimal Price { get; set; }
        [XmlIgnore]
        public override decimal TriggerPrice
        {
            get { return Price; }
        }

        [XmlIgnore]
        public bool IsBuy { get; set; }
        [XmlIgnore]
        public Color? LabelColor { get; set; }
        [XmlIgnore]
        public Color? BorderColor { get; set; }

        /// <summary>
        /// XML form of LabelColor; the setter rebuilds the color on load. BorderColorValue does the
        /// same.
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
        /// Either color override counts as custom before the base class is asked.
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

        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitPriceAlert(this);
        }

        protected override IBalloonBaseTemplate GetTemplate()
        {
            return TemplateService.GetTradeTemplate().PriceAlert;
        }

        /// <summary>
        /// The override comes first; otherwise the PriceAlert section, the same one GetTemplate
        /// returns. GetLabelColor follows the same order.
        /// </summary>
        public override Color GetBorderColor()
        {
            if (BorderColor != null)
            {
                return BorderColor.GetValueOrDefault();
            }

            return TemplateService.GetTradeTemplate().PriceAlert.BorderColor;
        }

        public override Color GetLabelColor()
        {
            if (LabelColor != null)
            {
                return LabelColor.GetValueOrDefault();
            }

            return TemplateService.GetTradeTemplate().PriceAlert.LabelColor;
        }

        public override string GetDisplayText(ITradeTextBuilder tradeTextBuilder)
        {
            return tradeTextBuilder.GetAlertText(IsBuy, Price);
        }

        /// <summary>
        /// Parameterless constructor for XmlSerializer.
        /// </summary>
        public PriceAlertObject()
        {
        }
    }
}
