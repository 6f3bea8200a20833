/*
 * Draws an open position as a chart balloon whose colors switch between a profit set and a loss
 * set by the sign of the position's open trade equity. Assigning Position hooks its
 * PropertyChanged event, and each change of OpenTradeEquity asks DrawRequestor to redraw so the
 * color can flip. Clear detaches that handler. Each of the four colors has an override, kept in
 * XML through a string property, with the trade template's PositionTemplate as fallback. Accept
 * skips the balloon while ShowAmalgamatePositions returns true.
 */
using SolnoTix.Interfaces;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.Interfaces;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using GALVENO.UI.Helpers.Serialization;

namespace SolnoTix.Charts.ChartObjects.Implementations.Trading
{
    public class PositionBalloon : TradeBalloonBase
    {
        /// <summary>
        /// Must match the name the position raises in PropertyChanged for its equity, or equity
        /// redraws stop happening.
        /// </summary>
        private const string OpenTradeEquityPropertyName = "OpenTradeEquity";
        private IPositionDetails _position;

        [XmlIgnore]
        public Color? ProfitLabelColor { get; set; }
        [XmlIgnore]
        public Color? ProfitBorderColor { get; set; }
        [XmlIgnore]
        public Color? LossLabelColor { get; set; }
        [XmlIgnore]
        public Color? LossBorderColor { get; set; }

        /// <summary>
        /// Any of the four overrides counts as custom; otherwise the base decides.
        /// </summary>
        public override bool HasCustomProperties
        {
            get
            {
                if (ProfitBorderColor.HasValue)
                {
                    return true;
                }
                if (ProfitLabelColor.HasValue)
                {
                    return true;
                }
                if (LossBorderColor.HasValue)
                {
                    return true;
                }
                if (LossLabelColor.HasValue)
                {
                    return true;
                }
                return base.HasCustomProperties;
            }
        }

        /// <summary>
        /// Reads Position with no null check, so Position must be set first.
        /// </summary>
        [XmlIgnore]
        public override decimal TriggerPrice 
        {
            get
            {
                return Position.TriggerPrice;
            }
        }

        /// <summary>
        /// XML form of LossBorderColor; the other three string properties follow the same pattern
        /// for their colors.
        /// </summary>
        public string LossBorderColorValue
        {
            get
            {
                return SerializationHelper.ToSerializableString(LossBorderColor);
            }
            set
            {
                LossBorderColor = SerializationHelper.ToNullableColor(value);
            }
        }

        public string LossLabelColorValue
        {
            get
            {
                return SerializationHelper.ToSerializableString(LossLabelColor);
            }
            set
            {
                LossLabelColor = SerializationHelper.ToNullableColor(value);
            }
        }

        public string ProfitBorderColorValue
        {
            get
            {
                return SerializationHelper.ToSerializableString(ProfitBorderColor);
            }
            set
            {
                ProfitBorderColor = SerializationHelper.ToNullableColor(value);
            }
        }

        public string ProfitLabelColorValue
        {
            get
            {
                return SerializationHelper.ToSerializableString(ProfitLabelColor);
            }
            set
            {
                ProfitLabelColor = SerializationHelper.ToNullableColor(value);
            }
        }

        /// <summary>
        /// Not serialized; after loading it stays null until assigned.
        /// </summary>
        [XmlIgnore]
        public IPositionDetails Position
        {
            get 
            { 
                return _position;
            }
            set
            {
                // Assigning the same instance again returns early, so the handler is never added
                // twice.
                if (ReferenceEquals(_position, value))
                {
                    return;
                }
                // Unhooks the old position so it no longer triggers redraws for this balloon.
                if (_position != null)
                {
                    _position.PropertyChanged -= OnPositionPropertyChanged;
                }

                _position = value;

                if (_position != null)
                {
                    _position.PropertyChanged += OnPositionPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Optional; when null, equity changes trigger no redraw.
        /// </summary>
        [XmlIgnore]
        public IDrawRequestor DrawRequestor { get; set; }

        /// <summary>
        /// Read on each Accept; when it is null, the balloon is always visited.
        /// </summary>
        [XmlIgnore]
        public Func<bool> ShowAmalgamatePositions { get; set; }

        /// <summary>
        /// Setting Position to null first detaches the equity handler, then the base clears its own
        /// state.
        /// </summary>
        public override void Clear()
        {
            Position = null;
            base.Clear();
        }

        public override string GetDisplayText(ITradeTextBuilder tradeTextBuilder)
        {
            return tradeTextBuilder.GetPositionText(Position);
        }

        /// <summary>
        /// Profit colors apply whenever HasLoss is false, which includes zero and unknown equity;
        /// in each branch the override wins over the template. Position must be set. GetBorderColor
        /// chooses the same way.
        /// </summary>
        public override Color GetLabelColor()
        {
            if (!HasLoss(Position))
            {
                if (ProfitLabelColor != null)
                {
                    return ProfitLabelColor.GetValueOrDefault();
                }

                return TemplateService.GetTradeTemplate().PositionTemplate.ProfitLabelColor;
            }
            if (LossLabelColor != null)
            {
                return LossLabelColor.GetValueOrDefault();
            }

            return TemplateService.GetTradeTemplate().PositionTemplate.LossLabelColor;
        }

        public override Color GetBorderColor()
        {
            if (!HasLoss(Position))
            {
                if (ProfitBorderColor != null)
                {
                    return ProfitBorderColor.GetValueOrDefault();
                }

                return TemplateService.GetTradeTemplate().PositionTemplate.ProfitBorderColor;
            }

            if (LossBorderColor != null)
            {
                return LossBorderColor.GetValueOrDefault();
            }

            return TemplateService.GetTradeTemplate().PositionTemplate.LossBorderColor;
        }

        protected override IBalloonBaseTemplate GetTemplate()
        {
            return TemplateService.GetTradeTemplate().PositionTemplate;
        }

        public override void Accept(IChartObjectVisitor visitor)
        {
            if (ShowAmalgamatePositions != null && ShowAmalgamatePositions())
            {
                return; // the position is not drawn while amalgamated positions are shown
            }
            visitor.VisitPositionBalloon(this);
        }

        /// <summary>
        /// Only equity changes matter, since HasLoss reads nothing but OpenTradeEquity when
        /// choosing colors.
        /// </summary>
        private void OnPositionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != OpenTradeEquityPropertyName)
            {
                return;
            }
            DrawRequestor?.Redraw();
        }

        /// <summary>
        /// A loss only when equity is known and negative: -0.01 gives true, while 0 or null give
        /// false. position must not be null.
        /// </summary>
        private static bool HasLoss(IPositionDetails position)
        {
            if (position.OpenTradeEquity != null &&
                position.OpenTradeEquity.Value < 0)
            {
                return true;
            }

            return false;
        }
    }
}
