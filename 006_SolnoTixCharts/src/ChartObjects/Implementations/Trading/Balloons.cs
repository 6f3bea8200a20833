/*
 * Defines the balloon labels drawn on the trading chart, with their shared sizing, clamping and
 * styling. BalloonObject owns the position, a non-selectable price line part and optional line
 * colour, line width and font overrides, each falling back to the template a subclass returns from
 * GetTemplate. AmalgamatePositionBalloon merges several positions into one set of details through
 * the trading calculations service and caches the result per draw version. KnockoutLevelBalloon
 * and RateBalloon take their colours straight from the knockout or rate template.
 * AmalgamatePositionDetails is the plain result handed to the text builder.
 */
using SolnoTix;
using SolnoTix.Interfaces;
using GALVENO.UI.Helpers.Serialization;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers.Chart.ObjectDrawers;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.Charts.Templates.Interfaces;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Drawing = System.Drawing;

namespace SolnoTix.Charts.ChartObjects.Implementations.Trading
{
    public class AmalgamatePositionDetails
    {
        public bool IsBuy { get; set; }

        public decimal Amount { get; set; }

        public Money OpenTradeEquity { get; set; }

        public decimal TriggerPrice { get; set; }

        public decimal OpenPrice { get; set; }

        public decimal? KnockoutLevel
        {
            get;
            set;
        }

        public IMarket Market { get; set; }
    }

    public abstract class BalloonObject : NonSelectableObject
    {
        private readonly ChartObjectPart _priceLinePart;

        protected BalloonObject()
        {
            _priceLinePart = new ChartObjectPart(this, isSelectable: false);
        }

        [XmlIgnore]
        public IChartObjectPart PriceLinePart
        {
            get
            {
                return _priceLinePart;
            }
        }

        /// <summary>
        /// X and Y are serialized; Width and Height below are ignored by XML and must be set again
        /// after loading before EnsureIsVisible relies on Height.
        /// </summary>
        public double X { get; set; }

        public double Y { get; set; }

        [XmlIgnore]
        public double Width { get; set; }

        [XmlIgnore]
        public double Height { get; set; }

        [XmlIgnore]
        public System.Drawing.Color? LineColor { get; set; }

        public int? LineWidth { get; set; }

        public FontTemplate Font { get; set; }

        /// <summary>
        /// Serialized string form of LineColor, which is itself excluded from XML.
        /// </summary>
        public string LineColorValue
        {
            get
            {
                return SerializationHelper.ToSerializableString(LineColor);
            }

            set
            {
                LineColor = SerializationHelper.ToNullableColor(value);
            }
        }

        /// <summary>
        /// True when any of the line colour, line width or font overrides is set; subclasses add
        /// their own checks before falling back here.
        /// </summary>
        public override bool HasCustomProperties
        {
            get
            {
                if (LineColor != null)
                {
                    return true;
                }

                if (LineWidth != null)
                {
                    return true;
                }

                return Font != null;
            }
        }

        public abstract string GetDisplayText(ITradeTextBuilder tradeTextBuilder);

        public abstract System.Drawing.Color GetLabelColor();

        public abstract System.Drawing.Color GetBorderColor();

        protected abstract IBalloonBaseTemplate GetTemplate();

        public System.Drawing.Rectangle GetBoundingRect(IGdiService gdiService, ITradeTextBuilder tradeTextBuilder)
        {
            System.Drawing.Font font = gdiService.CreateFont(GetFont());
            // The size is the text measured in the effective font plus padding on both sides: with
            // padding p, text of 60 by 14 gives a 60+2p by 14+2p rectangle at the truncated X and
            // Y.
            System.Drawing.Size textSize = TextRenderer.MeasureText(GetDisplayText(tradeTextBuilder), font);
            textSize.Width += 2 * BalloonDrawer.OrderBalloonPadding;
            textSize.Height += 2 * BalloonDrawer.OrderBalloonPadding;
            return new System.Drawing.Rectangle((int)X, (int)Y, textSize.Width, textSize.Height);
        }

        public System.Drawing.Color GetLineColor()
        {
            return LineColor ?? GetTemplate().Line.Color;
        }

        public int GetLineWidth()
        {
            return LineWidth ?? GetTemplate().Line.Width;
        }

        public IFontTemplate GetFont()
        {
            return Font ?? GetTemplate().Font;
        }

        /// <summary>
        /// Clamps the stored position into a width by height area, so it changes X and Y rather
        /// than just reporting a result.
        /// </summary>
        public void EnsureIsVisible(int width, int height)
        {
            X = GetEffectiveBalloonX(width);
            Y = GetEffectiveBalloonY(height);
        }

        private double GetEffectiveBalloonX(int width)
        {
            if (X < 0D)
            {
                return 0D;
            }

            // X is limited so the left edge stays at least the padding inside the right border;
            // Width is not part of this bound.
            if (X > width - BalloonDrawer.OrderBalloonPadding)
            {
                return width - BalloonDrawer.OrderBalloonPadding;
            }

            return X;
        }

        private double GetEffectiveBalloonY(int height)
        {
            if (Y < 0D)
            {
                return 0D;
            }

            // Y accounts for Height, so the whole balloon stays at least the padding above the
            // bottom: with height 400, Height 30 and padding p, Y is capped at 370 - p.
            if (Y > height - Height - BalloonDrawer.OrderBalloonPadding)
            {
                return height - Height - BalloonDrawer.OrderBalloonPadding;
            }

            return Y;
        }
    }

    public class AmalgamatePositionBalloon : PriceLevelBalloonObject
    {
        private readonly ITradingCalculationsService _tradingCalculationsService;

        private readonly bool _isBuy;

        [XmlIgnore]
        private readonly IMarket _market;

        /// <summary>
        /// -1 marks that no details have been computed yet, so the first read rebuilds them unless
        /// the requestor reports version -1.
        /// </summary>
        private long _currentVersion = -1;

        /// <summary>
        /// Guards Details and _currentVersion, which GetAmalgamatePositionDetails reads and writes
        /// together.
        /// </summary>
        private readonly object _syncLock = new object();

        public AmalgamatePositionBalloon(ITradingCalculationsService tradingCalculationsService, bool isBuy, IMarket market)
        {
            _tradingCalculationsService = tradingCalculationsService;
            _isBuy = isBuy;
            _market = market;
        }

        private AmalgamatePositionDetails Details
        {
            get;
            set;
        }

        [XmlIgnore]
        public IPositionDetails[] PositionDetails
        {
            get;
            set;
        }

        [XmlIgnore]
        public Func<bool> ShowAmalgamatePositions { get; set; }

        [XmlIgnore]
        public override decimal TriggerPrice
        {
            get
            {
                return GetAmalgamatePositionsTriggerPrice();
            }
        }

        [XmlIgnore]
        public IDrawRequestor DrawRequestor
        {
            get;
            set;
        }

        public DateTime LastChangeDate
        {
            get
            {
                // Needs at least one position, because Max over an empty DateTime sequence throws.
                return PositionDetails.Select(p => p.LastChangeDate).Max();
            }
        }

        public System.Drawing.Color? LossBorderColor { get; set; }

        public System.Drawing.Color? LossLabelColor { get; set; }

        public System.Drawing.Color? ProfitBorderColor { get; set; }

        public System.Drawing.Color? ProfitLabelColor { get; set; }

        public override bool HasCustomProperties
        {
            get
            {
                // Any of the four profit or loss colour overrides counts, then the base checks
                // line and font.
                if (ProfitBorderColor != null)
                {
                    return true;
                }

                if (ProfitLabelColor != null)
                {
                    return true;
                }

                if (LossBorderColor != null)
                {
                    return true;
                }

                if (LossLabelColor != null)
                {
                    return true;
                }

                return base.HasCustomProperties;
            }
        }

        public override string GetDisplayText(ITradeTextBuilder tradeTextBuilder)
        {
            return tradeTextBuilder.GetPositionText(GetAmalgamatePositionDetails());
        }

        public override System.Drawing.Color GetLabelColor()
        {
            // Loss is decided from the amalgamated equity, so the colour can switch between loss
            // and profit as the positions change.
            if (HasLoss(GetAmalgamatePositionDetails()))
            {
                return LossLabelColor ?? TemplateService.GetTradeTemplate().PositionTemplate.LossLabelColor;
            }
            return ProfitLabelColor ?? TemplateService.GetTradeTemplate().PositionTemplate.ProfitLabelColor;
        }

        public override System.Drawing.Color GetBorderColor()
        {
            if (HasLoss(GetAmalgamatePositionDetails()))
            {
                return LossBorderColor ?? TemplateService.GetTradeTemplate().PositionTemplate.LossBorderColor;
            }
            return ProfitBorderColor ?? TemplateService.GetTradeTemplate().PositionTemplate.ProfitBorderColor;
        }

        protected override IBalloonBaseTemplate GetTemplate()
        {
            return TemplateService.GetTradeTemplate().PositionTemplate;
        }

        public override void Accept(IChartObjectVisitor visitor)
        {
            // The balloon is skipped entirely when no visibility callback is set or the callback
            // returns false.
            if (ShowAmalgamatePositions == null || !ShowAmalgamatePositions())
            {
                return;
            }

            visitor.VisitAmalgamatePositionBalloon(this);
        }

        private static bool HasLoss(AmalgamatePositionDetails details)
        {
            // Missing details or missing equity count as no loss, so such balloons use the profit
            // colours.
            if (details == null)
            {
                return false;
            }
            Money finalOpenTradeEquity = details.OpenTradeEquity;
            if (ReferenceEquals(finalOpenTradeEquity, null))
            {
                return false;
            }

            return finalOpenTradeEquity.Value < 0;
        }

        private AmalgamatePositionDetails GetAmalgamatePositionDetails()
        {
            // Recomputes only when DrawRequestor.Version differs from the version last used, so
            // repeated calls during one draw reuse the same Details; DrawRequestor and
            // PositionDetails must be set before the first call.
            var currentVersion = DrawRequestor.Version;

            if (_currentVersion == currentVersion)
            {
                lock (_syncLock)
                {
                    return Details;
                }
            }

            lock (_syncLock)
            {
                // The version is checked again under the lock so a thread that waited does not
                // redo work another thread just finished; the inner lock on the same object is
                // simply re-entered by the current thread.
                if (_currentVersion == currentVersion)
                {
                    lock (_syncLock)
                    {
                        return Details;
                    }
                }

                _currentVersion = currentVersion;

                if (!PositionDetails.Any())
                {
                    // No positions give null details, which makes TriggerPrice 0 and makes the
                    // colours fall back to profit.
                    Details = null;
                }
                else
                {
                    IPositionDetails[] queried = PositionDetails.ToArray();
                    var amalgamate = _tradingCalculationsService.AmalgamatePositions(queried, _market);
                    // Amount is signed by side: a net sum of 5 stays 5 for a buy and becomes -5
                    // for a sell. The trigger price is the amalgamated open price.
                    Details = new AmalgamatePositionDetails
                    {
                        IsBuy = _isBuy,
                        Amount = _isBuy ? amalgamate.NetSum : -amalgamate.NetSum,
                        OpenPrice = amalgamate.OpenPrice,
                        TriggerPrice = amalgamate.OpenPrice,
                        OpenTradeEquity = amalgamate.OpenTradeEquity,
                        KnockoutLevel = amalgamate.KnockoutLevel,
                        Market = _market
                    };
                }

                return Details;
            }
        }

        private decimal GetAmalgamatePositionsTriggerPrice()
        {
            if (GetAmalgamatePositionDetails() != null)
            {
                // This second call normally returns the cached details, because the draw version
                // has not changed between the two calls.
                return GetAmalgamatePositionDetails().TriggerPrice;
            }

            return 0;
        }
    }

    /// <summary>
    /// Marks a knockout level; the colour, line and base template lookups all go to the knockout
    /// template.
    /// </summary>
    public class KnockoutLevelBalloon : BalloonObject
    {
        public decimal Level { get; set; }

        [XmlIgnore]
        public IPositionDetails[] Positions { get; set; }

        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitKnockoutLevelBalloon(this);
        }

        public override string GetDisplayText(ITradeTextBuilder tradeTextBuilder)
        {
            return tradeTextBuilder.GetKnockoutLevelBalloonText(this);
        }

        public override System.Drawing.Color GetLabelColor()
        {
            return Template.LabelColor;
        }

        public override System.Drawing.Color GetBorderColor()
        {
            return Template.BorderColor;
        }

        public ILineTemplate GetLineTemplate()
        {
            return Template.Line;
        }

        protected override IBalloonBaseTemplate GetTemplate()
        {
            return TemplateService.GetKnockoutLevelTemplate();
        }

        private IBalloonTemplateEx Template
        {
            get
            {
                return TemplateService.GetKnockoutLevelTemplate();
            }
        }
    }

    /// <summary>
    /// Balloon for a market rate whose template, placement and colours are selected by RateType;
    /// Rate is set at runtime and is not serialized.
    /// </summary>
    public class RateBalloon : PriceLevelBalloonObject
    {
        public RateType RateType { get; set; }

        public BalloonPlacement Placement
        {
            get
            {
                return Template.Placement;
            }
        }

        [XmlIgnore]
        public decimal Rate { get; set; }

        public override decimal TriggerPrice
        {
            get
            {
                // The price level is the current rate itself.
                return Rate;
            }
        }

        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitRateBalloon(this);
        }

        public override string GetDisplayText(ITradeTextBuilder tradeTextBuilder)
        {
            return tradeTextBuilder.GetRateBalloonText(this);
        }

        public override System.Drawing.Color GetLabelColor()
        {
            return Template.LabelColor;
        }

        public override System.Drawing.Color GetBorderColor()
        {
            return Template.BorderColor;
        }

        protected override IBalloonBaseTemplate GetTemplate()
        {
            return Template;
        }

        private IBalloonTemplateEx Template
        {

            get
            {
                return TemplateService.GetRateTemplate(RateType);
            }
        }
    }


}
