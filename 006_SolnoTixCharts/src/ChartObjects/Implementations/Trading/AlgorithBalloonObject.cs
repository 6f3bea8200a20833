/*
 * Base for balloons bound to an algorithm adapter, adding optional border and label colour
 * overrides on top of BalloonObject. Only the adapter's id is persisted, and the colours are
 * persisted through string properties converted by SerializationHelper. When an override is null,
 * the colour comes from the trade template's IndicatorBalloon section. That is also the template
 * this class hands to the base for line width and font.
 */
using System.Xml.Serialization;
using GALVENO.UI.Helpers.Serialization;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Charts.Templates.Interfaces;
using System;
using Drawing = System.Drawing;

namespace SolnoTix.Charts.ChartObjects.Implementations.Trading
{
    public abstract class AlgorithBalloonObject<T> : BalloonObject, IAlgorithmAwareObject<T>
        where T : class, IAlgorithmAdapter
    {
        private T _adapter;

        [XmlIgnore]
        public T Adapter
        {
            get
            {
                return _adapter;
            }

            set
            {
                _adapter = value;
                // Reads value.Id, so assigning null throws; AlgorithmId keeps the link in XML
                // because the adapter itself is ignored.
                AlgorithmId = value.Id;
            }
        }

        public Guid AlgorithmId { get; set; }

        [XmlIgnore]
        public System.Drawing.Color? BorderColor
        {
            get;
            set;
        }

        public System.Drawing.Color? LabelColor { get; set; }

        public string BorderColorValue
        {
            get
            {
                // This string form is what gets serialized in place of the ignored Color?
                // property.
                return SerializationHelper.ToSerializableString(BorderColor);
            }

            set
            {
                BorderColor = SerializationHelper.ToNullableColor(value);
            }
        }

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

        public override bool HasCustomProperties
        {
            get
            {
                // Any colour override marks the object as customised before the base's line and
                // font overrides are checked.
                if (LabelColor != null)
                {
                    return true;
                }

                if (BorderColor != null)
                {
                    return true;
                }

                return base.HasCustomProperties;
            }
        }

        public override string GetDisplayText(ITradeTextBuilder tradeTextBuilder)
        {
            // With no adapter the label is an empty string rather than null.
            return Adapter != null ? tradeTextBuilder.GetIndicatorName(Adapter) : string.Empty;
        }

        protected override IBalloonBaseTemplate GetTemplate()
        {
            return TemplateService.GetTradeTemplate().IndicatorBalloon;
        }

        public override System.Drawing.Color GetBorderColor()
        {
            return BorderColor ?? TemplateService.GetTradeTemplate().IndicatorBalloon.BorderColor;
        }

        public override System.Drawing.Color GetLabelColor()
        {
            return LabelColor ?? TemplateService.GetTradeTemplate().IndicatorBalloon.LabelColor;
        }
    }
}
