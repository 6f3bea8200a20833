/*
 * Draws a channel around a moving average. For each bar, OnCalculate first copies the chosen price
 * series, offset by HorizontalShift, into DataBars. It then averages DataBars and raises or lowers
 * that average by VerticalShiftPercent. Upper and lower lines are placed around the shifted centre
 * by either a percentage or a pip distance. OnInitialize must run before OnCalculate, because it
 * creates the price series that OnCalculate reads.
 */
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Moving Average Envelope", "{6B2D9B81-68B5-4CBD-9E51-2CCBC8A131E4}", IsOverlay = true, Format = "Moving Average Envelope (%PriceType%,%Period%,%MovingAverageType%,%VerticalShiftPercent%,%HorizontalShift%,%EnvelopePercent%,%EnvelopePips%)\nUpper = %UpperChannel%, Lower = %LowerChannel%, MA = %MovingAverage%", Description = "Moving Average Envelope\n\nOverview\n\nThe Moving Average Envelope indicator creates upper and lower channel lines plotted an equidistant % (or number of pips) above and below the moving average.\n\nInterpretation\n\nWhile several different trading rules are available, the simplest approach uses price penetrating the upper channel to initiate long positions and price penetrating the lower channel initiate short positions.\n\nAn alternative to the above methods when the market is more range bound is to use price touching the upper channel to go short price touching the lower channel to go long.")]
    public class MovingAverageEnvelopeIndicator : Indicator
    {
        /// <summary>
        /// This price series is built once in OnInitialize from PriceType and read on every
        /// OnCalculate call.
        /// </summary>
        private IDataSeries _price;

        [Parameter("MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        /// <summary>
        /// The period is limited to the range 1 to 200, unlike the unbounded MA periods in the
        /// other indicators here.
        /// </summary>
        [Parameter("MA Periods", ParameterType.Integer, DefaultValue = 13, MinValue = 1, MaxValue = 200)]
        public int Period { get; set; }

        [Parameter("MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MovingAverageType { get; set; }

        /// <summary>
        /// The percentage is signed and has no limits: positive values lift the centre line and
        /// negative values lower it.
        /// </summary>
        [Parameter("MA Vertical Shift %", ParameterType.Double, DefaultValue = 0)]
        public double VerticalShiftPercent { get; set; }

        /// <summary>
        /// The shift is limited to 0 to 9999, so the value passed to All.Ref, −HorizontalShift, is
        /// never positive.
        /// </summary>
        [Parameter("MA Horizontal Shift", ParameterType.Integer, DefaultValue = 0, MinValue = 0, MaxValue = 9999)]
        public int HorizontalShift { get; set; }

        [Parameter("Type of MA Envelope", ParameterType.Enumeration, DefaultValue = EnvelopeType.PercentageBased)]
        public EnvelopeType EnvelopeType { get; set; }

        [Parameter("MA Envelope % (if % Based)", ParameterType.Double, DefaultValue = 0.1)]
        public double EnvelopePercent { get; set; }

        /// <summary>
        /// This integer parameter is stored in EnvelopePipsDouble. Reading it back casts with
        /// (int), which truncates, so a stored 20.7 reads as 20.
        /// </summary>
        [Parameter("MA Envelope Pips (if Pip Based)", ParameterType.Integer, DefaultValue = 20)]
        public int EnvelopePips 
        { 
            get
            {
                return (int) EnvelopePipsDouble;
            }
            set
            {
                EnvelopePipsDouble = value;
            }
        }

        /// <summary>
        /// The calculation uses this double, not EnvelopePips, so any fractional pip value set here
        /// reaches the channel width.
        /// </summary>
        public double EnvelopePipsDouble { get; set; }

        [Parameter("Display Center MA?", ParameterType.Enumeration, DefaultValue = YesNo.Yes)]
        public YesNo ShowIndication { get; set; }

        [Output("(Upper Channel)", Color = OutputColor.DarkBlue, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries UpperChannel { get; set; }

        [Output("(Moving Average)", Color = OutputColor.Teal, Thickness = 1, Style = LineStyle.Points)]
        public IIndicatorDataSeries MovingAverage { get; set; }

        [Output("(Lower Channel)", Color = OutputColor.DarkBlue, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries LowerChannel { get; set; }

        /// <summary>
        /// DataBars has no Output attribute, so it holds the shifted price as an intermediate
        /// series rather than a drawn line.
        /// </summary>
        public IIndicatorDataSeries DataBars { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(PriceType);
        }

        protected override void OnCalculate(int index)
        {
            // The shifted price is stored before averaging, because the call below reads DataBars
            // rather than _price.
            DataBars[index] = All.Ref(_price, index, -HorizontalShift);
            
            var ma = All.Mov(index, DataBars, Period, MovingAverageType);

            // With ma = 100 and VerticalShiftPercent = 2, midChannelMa = 100 + 2 = 102. A value of
            // 0 leaves the average unchanged.
            var midChannelMa = ma + ma * VerticalShiftPercent / 100;

            // If the envelope is percentage based, the width scales with the centre: 102 × 0.1 /
            // 100 = 0.102, so Upper = 102.102. Otherwise the width is EnvelopePipsDouble ×
            // All.SymbolPoint(). For example, 20 × 0.0001 = 0.002, whatever the price level.
            UpperChannel[index] = EnvelopeType == EnvelopeType.PercentageBased ? midChannelMa + midChannelMa * (EnvelopePercent/100) : midChannelMa + (EnvelopePipsDouble * (double)All.SymbolPoint());
            // This mirrors the upper line, so both channels stay the same distance from
            // midChannelMa. In the percentage example above, Lower = 101.898.
            LowerChannel[index] = EnvelopeType == EnvelopeType.PercentageBased ? midChannelMa - midChannelMa * (EnvelopePercent/100) : midChannelMa - (EnvelopePipsDouble * (double)All.SymbolPoint());
            // When the centre line is hidden, it is written as NaN instead of being skipped, so
            // each index still gets a value.
            MovingAverage[index] = ShowIndication == YesNo.Yes ? midChannelMa : double.NaN;
        }
    }
}
