/*
 * Computes a moving average envelope for each bar. The chosen price series is shifted by
 * HorizontalShift bars, averaged over Period bars and raised or lowered by VerticalShiftPercent.
 * Upper and lower channels are then set at a fixed percentage or pip distance from that shifted
 * average. OnInitialize must run first so that _price exists. OnCalculate then writes DataBars
 * before averaging it, and derives all three plotted lines from that one average at the same
 * index.
 */
using System;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{    
    /// <summary>
    /// The %Name% tokens in Format match the parameter and output property names declared below.
    /// </summary>
    [Indicator("Moving Average Envelope",
        "{6B2D9B81-68B5-4CBD-9E51-2CCBC8A131E4}",
        IsOverlay = true,
        Format = "Moving Average Envelope (%PriceType%,%Period%,%MovingAverageType%,%VerticalShiftPercent%,%HorizontalShift%,%EnvelopePercent%,%EnvelopePips%)\r\nUpper = %UpperChannel%, Lower = %LowerChannel%, MA = %MovingAverage%",
        Description =
            @"Moving Average Envelope

Overview

The Moving Average Envelope indicator creates upper and lower channel lines plotted an equidistant % (or number of pips) above and below the moving average.

Interpretation

While several different trading rules are available, the simplest approach uses price penetrating the upper channel to initiate long positions and price penetrating the lower channel initiate short positions.

An alternative to the above methods when the market is more range bound is to use price touching the upper channel to go short price touching the lower channel to go long.")]
    public class MovingAverageEnvelopeIndicator : Indicator
    {
        /// <summary>
        /// Price series selected by PriceType, created once in OnInitialize and read on every
        /// OnCalculate.
        /// </summary>
        private IDataSeries _price;

        [Parameter("MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("MA Periods", ParameterType.Integer, DefaultValue = 13, MinValue = 1, MaxValue = 200)]
        public int Period { get; set; }

        [Parameter("MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MovingAverageType { get; set; }

        [Parameter("MA Vertical Shift %", ParameterType.Double, DefaultValue = 0)]
        public double VerticalShiftPercent { get; set; }

        [Parameter("MA Horizontal Shift", ParameterType.BarsForward, DefaultValue = 0, MinValue = 0, MaxValue = 9999)]
        public int HorizontalShift { get; set; }

        [Parameter("Type of MA Envelope", ParameterType.Enumeration, DefaultValue = EnvelopeType.PercentageBased)]
        public EnvelopeType EnvelopeType { get; set; }

        [Parameter("MA Envelope % (if % Based)", ParameterType.Double, DefaultValue = 0.1)]
        public double EnvelopePercent { get; set; }

        /// <summary>
        /// Integer view of EnvelopePipsDouble: setting it stores the value there and reading it
        /// truncates, so a stored 20.7 reads back as 20 while the channel math uses 20.7.
        /// </summary>
        [Parameter("MA Envelope Pips (if Pip Based)", ParameterType.Integer, DefaultValue = 20)]
        public int EnvelopePips { get { return (int)EnvelopePipsDouble; } set { EnvelopePipsDouble = value; } }

        public double EnvelopePipsDouble { get; set; }

        [Parameter("Display Center MA?", ParameterType.Enumeration, DefaultValue = YesNo.Yes)]
        public YesNo ShowIndication { get; set; }

        [Output("(Upper Channel)", Color = OutputColor.DarkBlue, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries UpperChannel { get; set; }

        [Output("(Moving Average)", Color = OutputColor.Aqua, Style = LineStyle.Dash, Thickness = 1)]
        public IIndicatorDataSeries MovingAverage { get; set; }

        [Output("(Lower Channel)", Color = OutputColor.DarkBlue, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries LowerChannel { get; set; }
        /// <summary>
        /// Holds the shifted price that the average is computed from, and has no Output attribute,
        /// unlike the three plotted series.
        /// </summary>
        public IIndicatorDataSeries DataBars { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(PriceType);
        }

        protected override void OnCalculate(int index)
        {
            // Stores the price taken at an offset of -HorizontalShift from index; with the default
            // shift of 0 this is the price at index itself.
            DataBars[index] = All.Ref(_price, index, -HorizontalShift);

            var ma = All.Mov(index, DataBars, Period, MovingAverageType);
            // The vertical shift is a percentage of the average: an ma of 100 with
            // VerticalShiftPercent 2 gives 100 + 2 = 102, and a negative percent lowers the line.
            var movingAverage = ma + (ma*VerticalShiftPercent/100);

            // Percentage mode scales the gap with the shifted average, so 102 with EnvelopePercent
            // 0.1 gives 102 + 0.102 = 102.102; pip mode adds EnvelopePipsDouble times
            // All.SymbolPoint(), a gap that does not depend on price.
            UpperChannel[index] = EnvelopeType == EnvelopeType.PercentageBased ? movingAverage + movingAverage * (EnvelopePercent / 100.0) : movingAverage + (EnvelopePipsDouble * All.SymbolPoint());
            // Mirrors the upper channel so both bands sit the same distance from the shifted
            // average; the same example gives 101.898.
            LowerChannel[index] = EnvelopeType == EnvelopeType.PercentageBased ? movingAverage - movingAverage * (EnvelopePercent / 100.0) : movingAverage - (EnvelopePipsDouble * All.SymbolPoint());

            // Hiding the center line stores NaN for it, while the channels above are still derived
            // from the shifted average.
            MovingAverage[index] = ShowIndication == YesNo.Yes ? movingAverage : double.NaN;
        }
    }
}
